/*
 * Fills in three hooks of the tactics slot-machine UI. Its slot type setup is empty, match slot
 * ids come from the raid slot-pattern table, and reel-stop handling passes the highlight work to
 * the gimmick manager.
 */
using UnityEngine;

public class RaidMachUiCtrl : TacticsMachUiCtrl{
	
	protected override void SetSmType(){
	}

	protected override int GetMatchSlotId( int slotPatternId ){
		RaidMachSlotPatternDbData dbData = RaidMachSlotPatternDbMgr.Instance.GetRaidMachSlotPatternDbData( slotPatternId );
		
		return dbData.matchSlotId;
	}

	protected override void OnReelVisuallyStopped(int stopCount, bool[] stoppedReel){
		// 停止した演出
		if( stopCount <3 ){
			GimmickManager.instance.HighlightSlotOnMidStop( stopCount, stoppedReel );
			
		} else  {
			GimmickAction action = GimmickAction.Default;
			GimmickManager.instance.DoAction( action );

			// ハズレ
			if( _tacticsMachResultCvData._slotMatchLine == SlotMatchLineType.Invalid ){
				GimmickManager.instance.HighlightSlotOnFinalStop( SlotMatchLineType.Invalid, null );
				
			// 当たり
			} else {
				
				// When slot data is kept per line, only the entry for the winning line is
				// highlighted; otherwise the flat slot id list is used.
				if( _tacticsMachResultCvData._slotDataListDict != null ){
					foreach( var kvp in _tacticsMachResultCvData._slotDataListDict ){
						
						// 当たりラインのみ
						if( kvp.Key != _tacticsMachResultCvData._slotMatchLine ){
							continue;
						}
						
						GimmickManager.instance.HighlightSlotOnFinalStop( _tacticsMachResultCvData._slotMatchLine, kvp.Value );
					}
				} else {		
					GimmickManager.instance.HighlightSlotOnFinalStop( _tacticsMachResultCvData._slotMatchLine, _tacticsMachResultCvData._slotIdDataList );
				}
			}	
		}
	}
}
