/*
 * Pages through the gift box list _maxSlotCount slots at a time (4 unless set in the inspector)
 * and fills one PresentContentsUiCtrl per visible gift. _curPage and _maxPage are kept here, and
 * UpdateUi recalculates _maxPage on every redraw. Single and all-gift accept responses both go to
 * ProcAcceptedGifts, which removes gifts from the shared list by id, clamps the page and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

public class PresentSelectUiCtrl : SceneUiCtrl
{
	public PrefabLoader _presentContentsUiPl;
	public UILabel _noGainNoticeLb; // 수령 할 선물이 없습니다. 안내 문구
	public UILabel _presentGuideLb; // 30일 경과시 선물 보관시한 종료 문구
	public UILabel _quantityLb;
	public UILabel _pageLb;
	/// <summary>
	/// Holds the list received on move; ProcAcceptedGifts removes entries from that same list
	/// object.
	/// </summary>
	private PresentUiData _presentUiData;

	public int _maxSlotCount = 4;
	private List<GameObject> _presentContentsUiList = new List<GameObject>();
	/// <summary>
	/// Both stay -1 until the first move sets the page and UpdateUi computes the maximum.
	/// </summary>
	private int _curPage = -1;
	private int _maxPage = -1;

	public void Awake()
	{
		AwakeUi(UiId.PresentSceneUi);
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		_presentUiData = uiData as PresentUiData;
		// Every move opens on the first page.
		_curPage = 0;
		UpdateUi();
	}

	private void UpdateUi()
	{
		// Both loops below index up to _maxSlotCount - 1, so this call must leave at least that
		// many objects in the list.
		_presentContentsUiPl.GetComponent<PrefabLoader>().GetGoList(_maxSlotCount, _presentContentsUiList);

		int giftBoxCount = _presentUiData._giftBoxList.Count;

		NGUITools.SetActive(_noGainNoticeLb.gameObject, giftBoxCount == 0);
		
		_presentGuideLb.text = CapDbMgr.GetCap("present_guide", 250, 30);
		_quantityLb.text = CapDbMgr.GetCap("present_count", giftBoxCount, 250);
		
		// For example, with 9 gifts and 4 slots on page 2, start is 8 and end is 12, clamped to 9,
		// so one slot is filled and the second loop hides slots 1 to 3.
		int startIndex = _maxSlotCount * _curPage;
		int endIndex = startIndex + _maxSlotCount;
		if(endIndex >= giftBoxCount)
		{
			endIndex = giftBoxCount;
		}
		
		int arrayIndex = 0;
		for(; startIndex < endIndex; ++startIndex, ++arrayIndex)
		{
			GameObject presentBtGo = _presentContentsUiList[arrayIndex];
			PresentContentsUiCtrl presentContentsUiCtrl = presentBtGo.GetComponent<PresentContentsUiCtrl>();
			// Init runs before each fill; it only fetches thumbnail controllers that are still
			// missing.
			presentContentsUiCtrl.Init();

			if(startIndex < giftBoxCount)
			{
				GiftCvData giftCvData = _presentUiData._giftBoxList[startIndex];
				// Each slot reports its accept response back through HandleClickAcceptCb.
				presentContentsUiCtrl.ActivateAndUpdateUi(giftCvData, new PresentAcceptCb(HandleClickAcceptCb));
			}
			else
			{
				presentContentsUiCtrl.Deactivate();
			}
		}

		for(;arrayIndex < _maxSlotCount; ++arrayIndex)
		{
			GameObject presentBtGo = _presentContentsUiList[arrayIndex];
			PresentContentsUiCtrl presentContentsUiCtrl = presentBtGo.GetComponent<PresentContentsUiCtrl>();
			presentContentsUiCtrl.Deactivate();
		}
		
		// 9 gifts give (9 - 1) / 4 = 2, so the label reads as page x of 3. With 0 gifts, -1 / 4
		// truncates to 0, so the label shows 1 of 1 and Next stays on page 0.
		_maxPage = (giftBoxCount - 1) / _maxSlotCount;
		_pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
	}

	public override void Reset()
	{
		// Only resets the scroll panel position; paging state is reset on the next move.
		_presentContentsUiPl.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		if(GetRootUiCtrl().CanMoveUiByEscapeKey() == true)
		{
			// none: home으로 탭이동
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
		}
	}

	#region 삭제로 인한 페이지 수 재계산
	/// <summary>
	/// For example, 5 gifts with the fifth alone on page 1: accepting it leaves 4, maxPage becomes
	/// 0 and the page falls back to 0.
	/// </summary>
	private void CalcCurPageByDeleteItem()
	{
		int giftBoxCount = _presentUiData._giftBoxList.Count;
		int maxPage = (giftBoxCount - 1) / _maxSlotCount; // 최대 페이지 계산
		
		if(_curPage > maxPage)
		{
			_curPage = maxPage;
		}
	}
	#endregion


	private void ProcAcceptedGifts(List<long> removedGifts, List<int> errors)
	{
		// Only the first error is shown, and only if its code exists in the known server error
		// table.
		if(errors != null && errors.Count > 0 &&ErrorDefine.IsExistServerErrorCode(errors[0]) == true)
		{
			ErrorDefine.ServerError removeError = ErrorDefine.ServerErrDic[errors[0]];
			ClientViewFunc.ActivateErrorPopUpUi(removeError);
		}

		// A null list of removed gifts ends here without clamping or redrawing.
		if(removedGifts == null)
		{
			return;
		}

		foreach(long removedGiftId in removedGifts)
		{
			// Ids not found in the list are skipped, so a repeated or unknown id changes nothing.
			int index = _presentUiData._giftBoxList.FindIndex(giftCvData => removedGiftId == giftCvData._id);
			if(index != -1)
			{
				_presentUiData._giftBoxList.RemoveAt(index);
			}
		}
		
		CalcCurPageByDeleteItem();
		UpdateUi();
	}

	
	private void HandleClickAcceptCb(ClCvEventMgr.ResAcceptGiftEventArgs args)
	{
		ProcAcceptedGifts(args._removedGifts, args._errors);
	}

	private void HandleClickAllAcceptBtCb()
	{
		// Sends no arguments; the response takes the same removal and redraw path as a single
		// accept.
		ClCvEventMgr.SendReqAcceptAllGiftsEvent(null,
		(eventArgs) => {
			ClCvEventMgr.ResAcceptAllGiftsEventArgs resAcceptAllGiftsEventArgs = eventArgs as ClCvEventMgr.ResAcceptAllGiftsEventArgs;
			ProcAcceptedGifts(resAcceptAllGiftsEventArgs._removedGifts, resAcceptAllGiftsEventArgs._errors);
		});
	}

	// 이전 페이지
	public void HandleClickPrevPageBt()
	{
		int prevPage = _curPage - 1;

		// 0 이하인 경우 현재 페이지 유지
		if(prevPage < 0)
		{
			prevPage = 0;
		}

		_curPage = prevPage;
		UpdateUi();
	}

	// 다음 페이지
	public void HandleClickNextPageBt()
	{
		int nextPage = _curPage + 1;

		// 최대 페이지보다 높으면 현재 페이지 유지
		if(nextPage > _maxPage)
		{
			// _maxPage comes from the last UpdateUi, so it already reflects any earlier removal.
			nextPage = _maxPage;
		}

		_curPage = nextPage;
		UpdateUi();
	}
}
