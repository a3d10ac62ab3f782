/*
 * Runs the stage select screen for one area. After a move it stores the StageSelectUiData, shows
 * the area name, and passes the highest unlocked stage index to the stage list and the page
 * indicator. It passes itself to the page indicator as the target, so the dots read the list's
 * selected index. Init and Uninit forward to both children, and both the back button and the
 * escape key return to the area select screen.
 */
using UnityEngine;

/// <summary>
/// 章・面選択画面のUiCtrl
/// </summary>
public class StageSelectUiCtrl : UiCtrl, PageIndicatorTargetUiCtrl
{
	public StageInfoUiListCtrl _stageInfoUiListCtrl;
	public PageIndicatorUiCtrl _pageIndicatorUiCtrl;
	public UILabel _areaNameLb;
	private StageSelectUiData _stageSelectUiData;


	public int _areaDbId
	{
		// This reads the data stored by ActivateAndUpdateAfterMove, so it is only usable after the
		// first move.
		get { return _stageSelectUiData._areaDbId; }
	}


	//============================================================
	// 初期化・終了化
	//============================================================
	public void Awake()
    {
        AwakeUi(UiId.StageSelectUi);
    }


	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		_stageInfoUiListCtrl.Init();
		_pageIndicatorUiCtrl.Init(new PageIndicatorItemUiInitData(this));
	}


	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}


	public override void Uninit()
	{
		_stageInfoUiListCtrl.Uninit();
		_pageIndicatorUiCtrl.Uninit();

		base.Uninit();
	}


	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}


	//============================================================
	// UI
	//============================================================
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// The as cast needs StageSelectUiData; any other type leaves the field null, and UpdateUi
		// then fails on it.
		StageSelectUiData stageSelectUiData = uiData as StageSelectUiData;
		_stageSelectUiData = stageSelectUiData;

		UpdateUi(_stageSelectUiData);
	}


	public void UpdateUi(StageSelectUiData uiData)
	{
		AreaDbData areaDbData = AreaDbMgr.Instance.GetAreaDbData(uiData._areaDbId);
		_areaNameLb.text = CapDbMgr.GetCap(areaDbData.nameCapId);

		System.Collections.Generic.List<int> svStageIdList = ClCvCommonInterface.Instance._clCtrl.GetSvStageIdList(uiData._areaDbId);
		System.Collections.Generic.List<StageDbData> stageDbDataList = new System.Collections.Generic.List<StageDbData>();
		StageDbMgr.Instance.GetStageDbDataList(uiData._areaDbId, stageDbDataList);

		// Example with 5 stages in the data: 5 server ids give 4; 3 ids whose last stage is
		// cleared give 3, the next stage; 3 ids with the last stage not cleared give 2; no ids
		// leave 0.
		int highestUnlockedStageIndex = 0;

		if(svStageIdList.Count >= stageDbDataList.Count)
		{
			highestUnlockedStageIndex = stageDbDataList.Count - 1;
		}
		else
		{
			int highestUnlockedStageListIndex = svStageIdList.Count - 1;

			if(highestUnlockedStageListIndex >= 0)
			{
				int stageId = svStageIdList[highestUnlockedStageListIndex];
				bool isUserStageCleared = ClCvCommonInterface.Instance._clCtrl.IsStageCleared(stageId);
				if(isUserStageCleared == true)
				{
					highestUnlockedStageIndex = svStageIdList.Count;
				}
				else
				{
					highestUnlockedStageIndex = highestUnlockedStageListIndex;
				}
			}
		}

		_stageInfoUiListCtrl.ActivateAndUpdateUi(uiData._areaDbId, highestUnlockedStageIndex);
		// The page indicator gets as many dots as the stage list has items, with the same index
		// selected.
		_pageIndicatorUiCtrl.ActivateAndUpdateUi(_stageInfoUiListCtrl._uiCount, highestUnlockedStageIndex);
	}


	public override void Activate()
	{
		base.Activate();
	}


	public override void Deactivate()
	{
		base.Deactivate();
	}


	public void UpdateUi()
	{
	}


	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		// Escape goes back only when the root UI allows moving by the escape key; the base handler
		// runs first either way.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey() == true)
		{
			HandleClickBackBtEvent();
		}
	}


	public void HandleClickStageBt(int stageNo)
	{
	}


	// 左矢印ボタンを押した場合
	public void HandleClickLeftArrowBtCtrl()
	{
		UpdateUi();
	}


	// 右矢印ボタンを押した場合
	public void HandleClickRightArrowBtCtrl()
	{
		UpdateUi();
	}


	public void HandleClickBackBtEvent()
	{
		AreaSelectUiData areaSelectUiData = new AreaSelectUiData(UiId.NormalAreaSelectPageUi);
		// The area select screen opens on its normal area page.
		CvEventMgr.SendMoveMissionSelectChildUiEvent(new CvEventMgr.MoveMissionSelectChildUiEventArgs(UiId.AreaSelectUi, areaSelectUiData));
	}


	public int GetSelectedIndex()
	{
		return _stageInfoUiListCtrl._selectedAreaInfoUiIndex;
	}


	protected override void InitForTest()
	{
		base.InitForTest();
		Init();
		// The test setup runs the normal Init and move path with a fixed area id.
		ActivateAndUpdateAfterMove(new StageSelectUiData(1100000));
	}


	protected override void UpdateUiPerTickForTest()
	{
		if(Input.GetKeyUp("space")==true)
		{
			Debug.Log("space");
			UpdateUi();
		}
	}
}
