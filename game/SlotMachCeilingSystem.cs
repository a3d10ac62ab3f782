/*
 * Keeps per-type ceiling counters for the Cm machine type. They are loaded from save storage on
 * construction and saved again on every change, each under CmCeilingCountKey plus the type name.
 * AccumulateCelingCount adds one. CheckCeilingReached compares a counter with the configured max
 * for its type and resets it to 0 when reached. InitHandler registers the request handler, which
 * runs that check for all four types and replies with the results and the counts. For other
 * machine types the list stays empty and the update methods do nothing.
 */
using System;
using System.Collections.Generic;

public class SlotMachCeilingSystem {
	public static string CmCeilingCountKey = "cm_ceiling_count";
	private CelingSystemMachType _machType;
	List<int> _ceilingCountList;

	public SlotMachCeilingSystem( CelingSystemMachType machType ){
		_machType = machType;
		_ceilingCountList = new List<int> ();
		if (_machType == CelingSystemMachType.Cm) {
			// The list order must match the CmCeilingType values, since every access indexes it by
			// (int)type.
			_ceilingCountList.Add ( SaveMgr.GetCeilingCount ( CmCeilingCountKey + CmCeilingType.THREE_STEAL.ToString () ) );
			_ceilingCountList.Add ( SaveMgr.GetCeilingCount ( CmCeilingCountKey + CmCeilingType.THREE_SEARCH.ToString () ) );
			_ceilingCountList.Add ( SaveMgr.GetCeilingCount ( CmCeilingCountKey + CmCeilingType.THREE_DANGER.ToString () ) );
			_ceilingCountList.Add ( SaveMgr.GetCeilingCount ( CmCeilingCountKey + CmCeilingType.TWO_DANGER.ToString () ) );
		}
	}

	/*=====================================================================*/
	// 初期化
	/*=====================================================================*/
	public void InitHandler(){
		if (_machType == CelingSystemMachType.Cm) {//CM以外用意していないから仕方なく
			ClCvEventMgr.HandleReqCanActivateCeilingEvent_CM = HandleReqCanActivateCeilingEvent_CM;
		}
	}

	/*=====================================================================*/
	// ミッションエンド時にリセットチェック
	/*=====================================================================*/
	//スロットチェック時 ( チャレンジリミット+1 or クリアー ) and 天井到達
	public void ResetCeilingCount( CmCeilingType cmCeilingType ){
		if (_machType == CelingSystemMachType.Cm) {//CM以外用意していないから仕方なく
			_ceilingCountList [ (int)cmCeilingType ] = 0;
			SaveMgr.SaveCeilingCount ( CmCeilingCountKey + cmCeilingType.ToString (), _ceilingCountList [ (int)cmCeilingType ] );
		}
	}

	public void AccumulateCelingCount( CmCeilingType cmCeilingType ){
		if (_machType == CelingSystemMachType.Cm) {//CM以外用意していないから仕方なく
			_ceilingCountList [ (int)cmCeilingType ]++;
			SaveMgr.SaveCeilingCount ( CmCeilingCountKey + cmCeilingType.ToString (), _ceilingCountList [ (int)cmCeilingType ] );
		}
	}

	public bool CheckCeilingReached( CmCeilingType cmCeilingType ){
		// Example: max 10 and count 10 gives true, and the counter is reset to 0 and saved, so a
		// filled ceiling reports true once per fill.
		if ( _ceilingCountList [ (int)cmCeilingType ] >= ClientLogicConst._data.CmMaxCeilingCountList[(int)cmCeilingType] ) {
			ResetCeilingCount ( cmCeilingType );
			return true;
		} else {
			return false;
		}
	}

	//Cm以外用意していないから仕方なく
	public int GetCmCeilingCount( CmCeilingType cmCeilingType ){
		return _ceilingCountList [ (int)cmCeilingType ];
	}

	public List<int> GetCmCeilingCountList(){
		// Returns the live list, so callers see later changes to the counts.
		return _ceilingCountList;
	}

	/*=====================================================================*/
	// リール開始時にCmCeilingのチケット
	//     天井等が出る時にミッション画面で使われる
	//ReelStartup.cs
	//ClCvEventMgr.SendReqCanActivateCeilingEvent( reqCanActivateCeilingEventArgs );
	/*=====================================================================*/
	private void HandleReqCanActivateCeilingEvent_CM( EventArgs eventArgs ){
		ClCvEventMgr.ReqCanActivateCeilingEventArgs a = eventArgs as ClCvEventMgr.ReqCanActivateCeilingEventArgs;
		// Only conquest-machine requests get a reply; other types get no response.
		if ( a._smType == SlotMachType.ConquestMach ) {
			Dictionary<CmCeilingType, bool>dic = new Dictionary<CmCeilingType, bool> ();

			// Each check resets a counter that hit its ceiling, so the counts sent in the reply
			// already show 0 for those types.
			dic [ CmCeilingType.THREE_STEAL ]	= CheckCeilingReached( CmCeilingType.THREE_STEAL );
			dic [ CmCeilingType.THREE_SEARCH ]	= CheckCeilingReached( CmCeilingType.THREE_SEARCH );
			dic [ CmCeilingType.THREE_DANGER ]	= CheckCeilingReached( CmCeilingType.THREE_DANGER );
			dic [ CmCeilingType.TWO_DANGER ]	= CheckCeilingReached( CmCeilingType.TWO_DANGER );

			ClCvEventMgr.SendResCanActivateCeilingEvent (
				new ClCvEventMgr.ResCanActivateCeilingEventArgs ( dic, _ceilingCountList ) 
			);
		}
	}
}
