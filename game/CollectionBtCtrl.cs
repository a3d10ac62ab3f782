using UnityEngine;

/// <summary>
/// Collection menu button with an unread badge.
/// </summary>
public class CollectionBtCtrl : MenuPopUpUiBtCtrl
{
	public UnreadCountUiCtrl _UnreadCountUiCtrl;

	public override void UpdateUi ()
	{
		if (_UnreadCountUiCtrl != null) {
			var rootUiCtrl = GetRootUiCtrl ();
			// A missing root or counter shows no badge instead of failing.
			if (rootUiCtrl != null && rootUiCtrl._unreadCountMgr != null) {
				_UnreadCountUiCtrl.UpdateUi (rootUiCtrl._unreadCountMgr.HandleReqUnreadCollectionCountEvent ());
			} else {
				_UnreadCountUiCtrl.UpdateUi (0);
			}
		}
	}
	
	void OnClick ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		if (ClientConstDataMgr.Instance._isCollectionContentsActive) {
			// The album is fetched before moving so the collection scene opens with its data.
			ClCvEventMgr.SendReqGetCardAlbumEvent ((eventArgs) => {
				var resArgs = eventArgs as ClCvEventMgr.ResGetCardAlbumEventArgs;
				
				KaizinCardCollectionUiData uiData = new KaizinCardCollectionUiData (resArgs._cardIdHashSet, resArgs._collectedCardList);
				
				CvEventMgr.MoveUiEventArgs ae = new CvEventMgr.MoveUiEventArgs (UiId.CollectionSceneUi, uiData, null);
				CvEventMgr.SendMoveUiEvent (this, ae);
			}, null);
		} else {
			ClientViewFunc.ActivateMsgPopUpUi (CapDbMgr.GetCap ("under_construction"), MsgPopUpUiType.CloseByTouch, null);
		}
	}
}
