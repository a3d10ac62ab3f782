/*
 * Lists the player's cards for choosing a skill-enhancement base card. It extends the generic card
 * selection screen, fixes its sort options on `Init`, and requests the card list on every arrival.
 * Each page's thumbnails are marked by whether the card's skill can still be raised. Clicking a
 * card stores it and opens a popup with select, detail and close buttons. The select and detail
 * buttons act on the stored card. Escape and the back handler both return to the skill enhancement
 * screen with fresh screen data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;

class KzSkillEnhanceBaseCardSelectUiCtrl : KaizinCardSelectUiCtrl 
{
	KzSkillEnhanceBaseCardSelectUiData _uiData;
	KaizinCardDataCv _clickedKaizinCardDataCv;
	
	#region
	void Awake()
	{
		AwakeUi(UiId.KaizinCardEnhanceSceneUi_KzSkillEnhanceBaseCardSelectUi);
	}
	#endregion
	#region
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		// The options are passed to `InitSortUi` in the order they are added here.
		List<KaizinCardSortMethod> sortMethodList = new List<KaizinCardSortMethod>();
		sortMethodList.Add(KaizinCardSortMethod.LvDesOrder);
		sortMethodList.Add(KaizinCardSortMethod.LvAscOrder);
		sortMethodList.Add(KaizinCardSortMethod.KaizinType);
		sortMethodList.Add(KaizinCardSortMethod.RarityDesOrder);
		sortMethodList.Add(KaizinCardSortMethod.RarityAscOrder);
		sortMethodList.Add(KaizinCardSortMethod.OffenseDesOrder);
		sortMethodList.Add(KaizinCardSortMethod.GutsAscOrder);
		InitSortUi(sortMethodList);
	}

	#region
	protected override void InitEventHandler ()
	{
		base.InitEventHandler();
		// Assignment replaces any earlier handler in this static delegate; this screen reuses the
		// evolve base card click event.
		CvEventMgr.HandleClickEvolveBaseCardSelectEvent = HandleClickEvolveBaseCardSelectEvent;	
	}
	#endregion
	#endregion
	#region
	public override void ActivateAndUpdateAfterMove (IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove (uiData);
		_uiData = uiData as KzSkillEnhanceBaseCardSelectUiData;
		ClCvEventMgr.SendReqKaizinCardListEvent(HandleResKaizinCardListEvent);	
	}
	#endregion
	#region
	public override void UpdateKaizinCardThumbUiList (int kaizinCardDataCvCount)
	{
		// Pages are fixed windows of `_maxSlotCount` cards. For example, 20 slots on page 2 covers
		// indices 40 to 59.
		int start = _maxSlotCount * _curPage;
		int end = start + _maxSlotCount;
		
		// Clamp to the list end. For example, 45 cards on page 2 fills 5 slots; a page past the
		// end runs no iterations.
		if (end >= kaizinCardDataCvCount)
		{
			end = kaizinCardDataCvCount;
		}
		
		int curSlotNo = 0;
		for (int i=start; i<end; i++)
		{
			// Each slot is re-initialised before it is filled so no state from the previous page
			// remains.
			ExtendLvBaseCardThumbUiCtrl extendLvBaseCardThumbUiCtrl = _kaizinCardItemListUi[curSlotNo].GetComponent<ExtendLvBaseCardThumbUiCtrl>();
			extendLvBaseCardThumbUiCtrl.Init();
			
			if (i < kaizinCardDataCvCount)
			{
				KaizinCardDataCv kaizinCardDataCv = _kaizinCardDataCvList[i];
				bool canEnhanceCardSkill = false;
				KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
				
				// A `skillDbId` of -1 skips the skill lookup, so such cards stay marked as not
				// enhanceable.
				if (kaizinCardDbData.skillDbId != -1)
				{
					KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(kaizinCardDbData.skillDbId, kaizinCardDataCv._skillLv);
					
					// Strictly below the max; for example level 4 of 5 can be enhanced, level 5 of
					// 5 cannot.
					if (kaizinCardDataCv.GetSkillLvOf1Based() < kaizinSkillDb._maxLv)
					{
						canEnhanceCardSkill = true;
					}
				}
				
				extendLvBaseCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv, canEnhanceCardSkill);
			}
			else
			{
				extendLvBaseCardThumbUiCtrl.Deactivate();
			}
			
			curSlotNo += 1;
		}
		
		// Slots after the last filled one are hidden, so a short or empty page shows no leftover
		// cards.
		for (; curSlotNo<_maxSlotCount; curSlotNo++)
		{
			ExtendLvBaseCardThumbUiCtrl extendLvBaseCardThumbUiCtrl = _kaizinCardItemListUi[curSlotNo].GetComponent<ExtendLvBaseCardThumbUiCtrl>();
			extendLvBaseCardThumbUiCtrl.Deactivate();
		}
	}	
	#endregion
	#region
	public override void Reset ()
	{
		base.Reset ();
		_clickedKaizinCardDataCv = null;
	}
	#endregion
	#region
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		if (GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			MoveKaizinSkillEnhanceUi();
		}
	}
	
	void MoveKaizinSkillEnhanceUi()
	{
		// A new data object is built on every move, carrying the same owning scene controller.
		_uiData._ownedUiCtrl.MoveUi(UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi, new KaizinSkillEnhanceUiData(_uiData._ownedUiCtrl));
	}
	#endregion
	#region
	void HandleClickEvolveBaseCardSelectEvent(EventArgs eventArgs)
	{
		CvEventMgr.ClickEvolveBaseCardSelectEventArgs clickEvolveBaseCardSelectEventArgs = eventArgs as CvEventMgr.ClickEvolveBaseCardSelectEventArgs;
		// Kept so the popup button callbacks act on this card; a later click replaces it and
		// `Reset` clears it.
		_clickedKaizinCardDataCv = clickEvolveBaseCardSelectEventArgs._kaizinCardDataCv;
		List<BtData> btDatas = new List<BtData>();
		btDatas.Add(new BtData("select_base_card", ClickSelectBtCb));
		btDatas.Add(new BtData("activate_detail_info", ClickDetailInfoBtCb));
		btDatas.Add(new BtData("close"));	
		
		PopUpUiData kaizinCardSimpleInfoUiData = new KaizinCardSimpleInfoUiData(UiId.PopUpUi_KaizinCardSimpleInfoUi, _clickedKaizinCardDataCv, btDatas);		
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(kaizinCardSimpleInfoUiData));
	}
	
	void ClickSelectBtCb()
	{
		// Only broadcasts the choice as an event; this screen does not change anything itself.
		CvEventMgr.SendSelectSkillEnhanceBaseCardEvent(new CvEventMgr.SelectSkillEnhanceBaseCardEventArgs(_clickedKaizinCardDataCv));
	}
	
	void ClickDetailInfoBtCb()
	{
		PopUpUiData kaizinCardDetailInfoUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _clickedKaizinCardDataCv,
		                                                                        null, false, true);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(kaizinCardDetailInfoUiData));
	}
	#endregion
	#region
	/// <summary>
	/// Returns the same way as escape, but without the `CanMoveUiByEscapeKey` check.
	/// </summary>
	void HandleClickBackBt()
	{
		MoveKaizinSkillEnhanceUi();
	}
	#endregion
}
