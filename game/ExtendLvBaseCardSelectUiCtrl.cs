/*
 * Card list screen for choosing the base card of a level extension. On activation it stores the ui
 * data and requests the card list. Each page then fills the thumbnails and marks cards whose
 * extend level has reached the maximum as unselectable. Clicking a selectable card opens a
 * simple-info pop-up whose select button sends a select-extend-base-card event with that card; its
 * detail button queues a detail pop-up. Escape returns to the extend-level screen through the
 * scene controller in the ui data.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

class ExtendLvBaseCardSelectUiCtrl : KaizinCardSelectUiCtrl
{
	/// <summary>
	/// Set in ActivateAndUpdateAfterMove; the navigation back reads its scene controller, so it
	/// must be set before escape is handled.
	/// </summary>
	private ExtendLvBaseCardSelectUiData _uiData;		//入力データ
	
	private KaizinCardDataCv	_clickedKaizinCardDataCv;		//押したカードデータ
	
	
	private void Awake()
	{
		AwakeUi(UiId.KaizinCardEnhanceSceneUi_ExtendLvBaseCardSelectUi);
	}

	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);

		List<KaizinCardSortMethod> kaizinCardSortMethodList = new List<KaizinCardSortMethod>();
		
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.LvDesOrder);
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.LvAscOrder);
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.KaizinType);
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.RarityDesOrder);
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.RarityAscOrder);
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.OffenseDesOrder);
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.GutsAscOrder);

		InitSortUi(kaizinCardSortMethodList);
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		//強化ベースユニットを押した場合のハンドラ（ポップアップを表示する）
		CvEventMgr.HandleClickEvolveBaseCardSelectEvent = HandleClickEvolveBaseCardSelectEvent;
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		_uiData = uiData as ExtendLvBaseCardSelectUiData;

		ClCvEventMgr.SendReqKaizinCardListEvent(HandleResKaizinCardListEvent, null);
	}
	
	public override void UpdateKaizinCardThumbUiList(int kaizinCardDataCvCount)
	{
		// Example: with _maxSlotCount 10 and _curPage 2 and 25 cards, indices 20 to 29 are clipped
		// to 20 to 24, slots 0 to 4 are filled and the second loop hides slots 5 to 9. If the page
		// starts past the last card, the first loop does not run and every slot is hidden.
		int chackKaizinCardDataCvCount = _maxSlotCount * _curPage;				//今のページまでにいるカードの数
		int kaizinCardDataCvCountLtOr = chackKaizinCardDataCvCount + _maxSlotCount;		//１ページあたりの限界枚数を足して、チェックする時のLtOrにする
		
		//カード総数がイチページ以下なら、カード総数をＬｔＯｒ値にする
		if(kaizinCardDataCvCountLtOr >= kaizinCardDataCvCount){ kaizinCardDataCvCountLtOr = kaizinCardDataCvCount; }
		
		int slotCount = 0;
		for( ; chackKaizinCardDataCvCount<kaizinCardDataCvCountLtOr; chackKaizinCardDataCvCount++)
		{
			ExtendLvBaseCardThumbUiCtrl kaizinCardSelectBaseCardThumbUiCtrl = _kaizinCardItemListUi[slotCount].GetComponent<ExtendLvBaseCardThumbUiCtrl>();
			kaizinCardSelectBaseCardThumbUiCtrl.Init();

			if(chackKaizinCardDataCvCount < kaizinCardDataCvCount)
			{//全データが、Uiに入れたカード数より多いなら
				
				KaizinCardDataCv kaizinCardDataCv = _kaizinCardDataCvList[chackKaizinCardDataCvCount];

				bool canExtendLv = false;
				KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
				// A card is selectable only while _extLv is below maxExtLv in its card record.
				if(kaizinCardDataCv._extLv < kaizinCardDbData.maxExtLv) { canExtendLv = true; }

				kaizinCardSelectBaseCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv, canExtendLv);
			}
			else
			{//全データ数が、Uiに入れたカード数以下なら （以下は、以上の否定）
				
				kaizinCardSelectBaseCardThumbUiCtrl.Deactivate();
			}
			
			slotCount++;
		}

		//空きスロットを非表示にする
		for( ; slotCount<_maxSlotCount; slotCount++)
		{
			ExtendLvBaseCardThumbUiCtrl kaizinCardSelectBaseCardThumbUiCtrl = _kaizinCardItemListUi[slotCount].GetComponent<ExtendLvBaseCardThumbUiCtrl>();

			kaizinCardSelectBaseCardThumbUiCtrl.Deactivate();
		}
	}

	public override void Reset()
	{
		base.Reset();

		_clickedKaizinCardDataCv = null;
	}


	/*====== Logic ======*/
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		// Escape moves the screen only when the root controller allows it.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			MoveKaizinCardExtendLvUi();
		}
	}

	private void MoveKaizinCardExtendLvUi()
	{
		_uiData._kaizinCardEnhanceSceneUiCtrl.MoveUi(	UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi,
														new KaizinCardExtendLvUiData(_uiData._kaizinCardEnhanceSceneUiCtrl
																					));
	}
	
	private void HandleClickEvolveBaseCardSelectEvent(System.EventArgs eventArgs)
	{
		CvEventMgr.ClickEvolveBaseCardSelectEventArgs args = eventArgs as CvEventMgr.ClickEvolveBaseCardSelectEventArgs;

		// Stored so the argument-less pop-up button callbacks know which card was clicked; Reset
		// clears it.
		_clickedKaizinCardDataCv = args._kaizinCardDataCv;

		//PopUp
		{
			List<BtData> simpleInfoPopUiBtList = new List<BtData>();
			simpleInfoPopUiBtList.Add(new BtData("select_base_card", ClickSelectBtCb, true, false));
			simpleInfoPopUiBtList.Add(new BtData("activate_detail_info", ClickDetailInfoBtCb, true, false));
			// The close button has no callback.
			simpleInfoPopUiBtList.Add(new BtData("close", null, true, false));

			PopUpUiData data = new KaizinCardSimpleInfoUiData(UiId.PopUpUi_KaizinCardSimpleInfoUi, _clickedKaizinCardDataCv, simpleInfoPopUiBtList);

			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null));
		}
	}

	private void ClickSelectBtCb()
	{
		CvEventMgr.SendSelectExtendLvBaseCardEvent(new CvEventMgr.SelectExtendLvBaseCardEventArgs(_clickedKaizinCardDataCv));
	}

	private void ClickDetailInfoBtCb()
	{
		// The detail pop-up is opened for the root's current scene id.
		PopUpUiData data = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _clickedKaizinCardDataCv, null, false, true);

		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null));
	}
	
	private void HandleClickBackBt()
	{
		MoveKaizinCardExtendLvUi();
	}
}
