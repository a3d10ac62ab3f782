/*
 * Shows the Raid10 collection event's icon, taken from its live-event DB entry, and the player's
 * current collection point count.
 */
using UnityEngine;

public class CollectionEventUiCtrl: UiCtrl
{
	public UITexture 	  	_IconTx;
	public UILabel 			_CountLb;
	
	public void ActivateAndUpdateUi()
	{
		Activate();
		UpdateUi();
	}

	public void UpdateUi()
	{
		int eventId = EventId.Raid10;
		bool isExistEvent = ClCvCommonInterface.Instance._clCtrl.IsExistEvent(eventId);
		
		// With no Raid10 event, the icon and count keep whatever they showed before.
		if (!isExistEvent)
		{
			return;
		}	
		
		int assetId = ClCvCommonInterface.Instance._clCtrl.GetLiveEventAssetId(EventId.Raid10);
		LiveEventDbData liveEventDbData = LiveEventDbMgr.Instance.GetLiveEventDbData(assetId);
		
		SpriteLoader.LoadSprite(_IconTx, liveEventDbData.iconSpPath);
		// The count is read again on each call, so calling UpdateUi refreshes the label.
		int collectionPoint = ClCvCommonInterface.Instance._clCtrl._clientLogic._liveEventMgr._collectionPoint;
		_CountLb.text = collectionPoint.ToString();
	}
}
