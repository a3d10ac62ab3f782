/*
 * Normal area select page that ties the world map, the swipeable area info row and a page
 * indicator to one selected area. On activation it picks the area after the last cleared one and
 * shows it on every world UI. It then plays the map open effect, centres the row on that area and
 * sets the indicator. Arrow clicks and the end of a row swipe both step the world map left or
 * right and refresh it. The swipe handler chooses the direction by comparing the row's selected
 * index with _prevSelectedIndex.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NormalAreaSelectPageUiCtrl : UiCtrl, PageIndicatorTargetUiCtrl
{
	public GameObject[] _worldUiList;
	public AreaInfoUiListCtrl _areaInfoUiListCtrl;
	public PageIndicatorUiCtrl _pageIndicatorUiCtrl;
	
	
	private AreaSelectChildUiData _areaSelectUiData;
	private WorldUiCtrl _activatedWorldUiCtrl;
	/// <summary>
	/// Row index seen at the last swipe end, used to tell the direction of the next swipe.
	/// </summary>
	private int _prevSelectedIndex;
	
	
	public void Awake()
	{
		this.AwakeUi(UiId.NormalAreaSelectPageUi);
	}
	
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		_areaInfoUiListCtrl.Init();
		// The page indicator receives this page as its target.
		_pageIndicatorUiCtrl.Init(new PageIndicatorItemUiInitData(this));
	}
	
	
    protected override void InitEventHandler()
    {    	
    	base.InitEventHandler();
    	
    	// Paired with the removal in UninitEventHandler so the handler is not added twice across
    	// init cycles.
    	CvEventMgr.HandleStageInfoUiMoveEndEvent += this.HandleStageInfoUiMoveEndEvent;
    }
    
    
	public override void Uninit()
	{
		_areaInfoUiListCtrl.Uninit();
		_pageIndicatorUiCtrl.Uninit();
		base.Uninit();
	}
	
	
    protected override void UninitEventHandler()
    {    	
    	base.UninitEventHandler();
    	
    	CvEventMgr.HandleStageInfoUiMoveEndEvent -= this.HandleStageInfoUiMoveEndEvent;
    }
	
	
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		AreaSelectChildUiData areaSelectUiData = uiData as AreaSelectChildUiData;
		_areaSelectUiData = areaSelectUiData;
		
		this.ActivateAndUpdateUi();
	}
	
	
	
	public void ActivateAndUpdateUi()
	{
		// エリア情報を取得
		List<AreaDbData> areaDbDataList = null;
		AreaDbMgr.Instance.GetAreaDbDataList(_areaSelectUiData._worldNo, ref areaDbDataList);
		
    	// 今回開放されたエリアを特定
    	int curAreaIndex = 0;
    	// Scans from the last area back to the last cleared one and selects the area after it, or
    	// that area itself if it is the last. With 5 areas and areas 0 to 2 cleared the index is
    	// 3; with all cleared it is 4; with none cleared it stays 0.
    	for (int i = areaDbDataList.Count - 1; i >= 0; i--) {
    		AreaDbData areaDbData = areaDbDataList[i];
    		bool areaNotCleared = ClCvCommonInterface.Instance._clCtrl.IsAreaCleared(areaDbData.id);
    	
    		if (areaNotCleared) {
        		if (i == areaDbDataList.Count - 1) {
        			curAreaIndex = i;
        			break;
        		} else {
            		curAreaIndex = i + 1;
            		break;
        		}
    		}
    	}
    	
    	_prevSelectedIndex = curAreaIndex;
    	
		// エリアを更新
		foreach (GameObject worldUi in _worldUiList) {
			WorldUiCtrl worldUiCtrl = worldUi.GetComponent<WorldUiCtrl>();
			worldUiCtrl.ActivateAndUpdateUi(_areaSelectUiData._worldNo, curAreaIndex);
			
			// Ends up holding the last entry of _worldUiList, so that list must not be empty
			// before UpdateUi and the arrow handlers use this field.
			_activatedWorldUiCtrl = worldUiCtrl;
		}
		
		SfxContainer newSfx = SfxManager.instance.LoadSfxBySfxId("world_map_open");
		// The effect is attached to that last world UI.
		newSfx.SetGameObjectSlot ("map", _activatedWorldUiCtrl.gameObject);
		
		
		
		// エリア情報を更新
		_areaInfoUiListCtrl.ActivateAndUpdateUi(_areaSelectUiData._worldNo, curAreaIndex);
		
		
		// Set after the row update, because _uiCount reflects the pooled list that update fills.
		_pageIndicatorUiCtrl.ActivateAndUpdateUi(_areaInfoUiListCtrl._uiCount, curAreaIndex);
		
		
		this.UpdateUi();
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
		_activatedWorldUiCtrl.UpdateUi();
	}
	
	
	private void HandleResAreaDataCvEvent(object eventSender, EventArgs eventArgs)
	{
		this.UpdateUi();
	}	
	
	
	public void HandleClickLeftArrowBtCtrl()
	{
		_activatedWorldUiCtrl.HandleClickLeftArrowBtCtrl();
		// Refreshes the world UI after it has moved.
		this.UpdateUi();
	}
	
	
	public void HandleClickRightArrowBtCtrl()
	{
		_activatedWorldUiCtrl.HandleClickRightArrowBtCtrl();
		this.UpdateUi();
	}
	
	
	public int GetSelectedIndex()
	{
		return _areaInfoUiListCtrl._selectedAreaInfoUiIndex;
	}

	
	private void HandleStageInfoUiMoveEndEvent(EventArgs eventArgs)
	{
		// Equal indexes call neither handler; for example, a previous index of 2 and a current
		// index of 3 step the map right.
		int curSelectedIndex = this.GetSelectedIndex();

		// ステージ情報の移動先によって、依存するイベントが変わる
		if (curSelectedIndex > _prevSelectedIndex) {
			// 次のステージに移動：左の矢印から移動（右方向へ）
			this.HandleClickRightArrowBtCtrl();	// (ステージ情報の移動イベントにより、移動先が羽、マップ)
		} else if (curSelectedIndex < _prevSelectedIndex) {
			// 前のステージに移動：右の矢印から移動（左方向へ）
			this.HandleClickLeftArrowBtCtrl();	// (ステージ情報の移動イベントにより、移動先が羽、マップ)
		}
		
		// Stored after each swipe so the next swipe is compared with where this one ended.
		_prevSelectedIndex = curSelectedIndex;
	}
	
		
	protected override void InitForTest()
	{
		base.InitForTest();
		
		this.Init();
	}
	
	
	protected override void UpdateUiPerTickForTest()
	{		
		if (Input.GetKeyUp("space")) {
			Debug.Log("space");
			this.UpdateUi();
		}
	}
}
