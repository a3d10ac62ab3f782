/*
 * Runs the collection scene. A scene menu index picks the by-group or by-kaizin-type collection UI
 * and the card album is requested from the server. The response's card id set and collected list
 * go into the data for that UI. Deactivation shuts every child UI before unloading assets, and
 * escape returns to the home UI.
 */
using UnityEngine;

public class CollectionSceneUiCtrl : SceneUiCtrl
{
	#region member function

	private void Awake()
	{
		AwakeUi(UiId.CollectionSceneUi);
	}
	
	public override void Deactivate()
	{
		// Deactivates every child UI registered in _uiCtrlDic before the asset unload below.
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values)
		{
			uiCtrl.Deactivate();
		}
		
		// 初期化.基底クラスDeactivateの前に実施しないとRbResourcesのキャッシュメモリの情報が残って動作しない.
		RbResources.Instance.UnloadUnusedAssets();
		
		base.Deactivate();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
	}

	/// <summary>
	/// シーンメニューでボタンが押されたことを教えてもらう.
	/// </summary>
	public void HandleSelectSceneMenuBtEvent(int subSceneIndex)
	{
		var uiId = UiId.InvalidId;
		// Index 0 gives the by-group UI and 1 the by-kaizin-type UI; any other index keeps
		// InvalidId and sends no request.
		switch (subSceneIndex)
		{
		case 0:
			uiId = UiId.CollectionUi_ByGroup;
			break;
		case 1:
			uiId = UiId.CollectionUi_ByKaizinType;
			break;
		}

		if (uiId != UiId.InvalidId)
		{
			// The move waits for the album response; the callback casts its argument to
			// ResGetCardAlbumEventArgs.
			ClCvEventMgr.SendReqGetCardAlbumEvent((args) =>
            {
            	var req = args as ClCvEventMgr.ResGetCardAlbumEventArgs;
				MoveUi(uiId, new KaizinCardCollectionUiData(
					req._cardIdHashSet,
					req._collectedCardList
				));
			});
    	}
	}


	/// <summary>
	/// エスケープキーが押された時に呼ばれる.
	/// </summary>
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		
		// Sent after the base escape handling has run.
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
	}
	

	#endregion

	# region for test
	
	protected override void InitForTest()
	{
		base.InitForTest();

		// Ui初期化.
		this.Init(null);
		ActivateAndUpdateAfterMove(null);
	}

	# endregion
}
