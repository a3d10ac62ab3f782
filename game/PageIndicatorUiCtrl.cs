/*
 * Lays out a centered row of page dots and marks the selected one. Init must get a
 * PageIndicatorItemUiInitData, whose target supplies the selected index. InitEventHandler hooks
 * the move end event so the mark follows each finished swipe. ActivateAndUpdateUi fetches the dot
 * objects from the prefab loader, centers the row from the first recorded x and selects the given
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ページインジケーターUiCtrl
/// </summary>
public class PageIndicatorUiCtrl : UiCtrl
{
	//============================================================
	// メンバ定数
	//============================================================
	public PrefabLoader _pageIndicatorTargetUiPl;


	//============================================================
	// メンバ変数
	//============================================================
	private PageIndicatorTargetUiCtrl _pageIndicatorTargetUiCtrl;
	private float? _basePosX = null;


	//============================================================
	// プロパティ
	//============================================================
	private List<GameObject> _pageIndicatorTargetUiList = new List<GameObject>();


	//============================================================
	// インスタンス初期化・破棄
	//============================================================
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		PageIndicatorItemUiInitData pageIndicatorItemUiInitData = initData as PageIndicatorItemUiInitData;
		// Init needs this exact type; any other value leaves the cast null, and reading the
		// property from it then fails.
		_pageIndicatorTargetUiCtrl = pageIndicatorItemUiInitData._pageIndicatorTargetUiCtrl;
	}


	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		// This is a plain assignment, so it replaces any handler set earlier on that event.
		CvEventMgr.HandlePageIndicatorUiMoveEndEvent = HandlePageIndicatorUiMoveEndEvent;
	}


	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}


	//============================================================
	// Method
	//============================================================
	public void ActivateAndUpdateUi(int pageCount, int curStageIndex)
	{
		Activate();
		_pageIndicatorTargetUiPl.GetGoList(pageCount, _pageIndicatorTargetUiList, null);

		// Example: five dots 20 wide with a margin of 10 give 20 * 5 + 10 * 4 = 140, so the row
		// starts 70 to the left of the base x.
		float distanceX =
			_pageIndicatorTargetUiPl._goSize.x * pageCount +
			_pageIndicatorTargetUiPl._horizontalMargin * (pageCount - 1)
		;

		Vector3 pos = gameObject.transform.position;
		if(!_basePosX.HasValue)
		{
			_basePosX = pos.x;
		}
		// Moves left by half the row width so the row is centered on the original position.
		// Calling this again recenters it from that same original position.
		pos.x = _basePosX.Value - distanceX * 0.5f;
		gameObject.transform.position = pos;

		UpdateUi(curStageIndex);
	}


	public void UpdateUi(int selectedIndex)
	{
		// 全部のインジケーターを0クリアする
		foreach(GameObject g in _pageIndicatorTargetUiList)
		{
			PageIndicatorItemUiCtrl pageIndicatorItemUiCtrl = g.GetComponent<PageIndicatorItemUiCtrl>();
			pageIndicatorItemUiCtrl.UpdateUi(false);
		}

		// The first loop clears every dot, then this one sets only the dot at selectedIndex; an
		// index outside the list leaves every dot cleared.
		for(int index = 0; index < _pageIndicatorTargetUiList.Count; index++)
		{
			PageIndicatorItemUiCtrl pageIndicatorItemUiCtrl = _pageIndicatorTargetUiList[index].GetComponent<PageIndicatorItemUiCtrl>();
			if(index == selectedIndex)
			{
				pageIndicatorItemUiCtrl.UpdateUi(true);
			}
			else
			{
				pageIndicatorItemUiCtrl.UpdateUi(false);
			}
		}
	}


	//============================================================
	// イベント
	//============================================================
	private void HandlePageIndicatorUiMoveEndEvent(System.EventArgs eventArgs)
	{
		// The swiped list updates its index when the swipe starts, so by the time the move end
		// event arrives the mark matches the page now shown.
		int stageIndex = _pageIndicatorTargetUiCtrl.GetSelectedIndex();
		UpdateUi(stageIndex);
	}
}
