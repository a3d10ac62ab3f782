/*
 * Builds the event stage page from the first area of the world number passed in on a move. It
 * drops the tutorial stage, puts stage-3 entries first, and fills one EventStageInfoUiCtrl per
 * stage from a prefab pool. ActivateAndUpdateAfterMove must run before UpdateUi, because UpdateUi
 * reads the world number from the stored child data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventStageSelectPageUiCtrl : UiCtrl
{
	public GameObject _eventStageListUi;
	
	
	private List<GameObject> _eventStageInfoListUi = new List<GameObject>();
	
	private AreaSelectChildUiData _areaSelectUiData;
	
	
	

	
	public void Awake()
	{
		this.AwakeUi(UiId.EventStageSelectPageUi);	
	}
	
	
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);	
	}
	
	
	
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}
	
	
	
	public override void Uninit()
	{
		base.Uninit();	
	}
	
	
	
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}
	
	
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		AreaSelectChildUiData areaSelectUiData = uiData as AreaSelectChildUiData;
		_areaSelectUiData = areaSelectUiData;

		ActivateAndUpdateUi();
	}
	
	
	
	public void ActivateAndUpdateUi()
	{		
		UpdateUi();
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
		// エリア情報を取得
		List<AreaDbData> areaDbDataList = null;
		AreaDbMgr.Instance.GetAreaDbDataList(_areaSelectUiData._worldNo, ref areaDbDataList);
		
		// 通常エリアのデータ(おそらく一つ)からステージ情報を取得
		List<StageDbData> stageDbDataList = new List<StageDbData>();
		// Requires at least one area for the world.
		StageDbMgr.Instance.GetStageDbDataList(areaDbDataList[0].id, stageDbDataList);
		
		// tutorialの除外
		int tutorialIndex = stageDbDataList.FindIndex(temp => temp.stage == 1);
		// FindIndex returns only the first match, so at most one stage with value 1 is removed.
		if (tutorialIndex != -1) {
			stageDbDataList.RemoveAt(tutorialIndex);
		}

		
		// 一旦ソート（Helper家とMission家）
		stageDbDataList.Sort(delegate(StageDbData left, StageDbData right) {
			
			// Stage 3 sorts before any other value, and all other pairs compare equal; List.Sort
			// is not stable, so the order among equal entries can differ from the database order.
			int result = 0;
			if (left.stage == right.stage) {
				result = 0;
			} else {
				if (left.stage == 3) {
					result = -1;
				} else if (right.stage == 3) {
					result = 1;
				} else {
					result = 0;
				}
			}
			
			return result;
		});
		
		// UI konein
		_eventStageListUi.GetComponent<PrefabLoader>().GetGoList(stageDbDataList.Count, _eventStageInfoListUi);
		// Stage data is indexed by the pooled object's position, so the pool must not return more
		// objects than there are stages.
		for (int i = 0; i < _eventStageInfoListUi.Count; i++) {
			GameObject eventStageInfoUi = _eventStageInfoListUi[i];
			// Each tile is initialised before it is filled.
			eventStageInfoUi.GetComponent<UiCtrl>().Init();
			
			EventStageInfoUiCtrl eventStageInfoUiCtrl = eventStageInfoUi.GetComponent<EventStageInfoUiCtrl>();
			eventStageInfoUiCtrl.ActivateAndUpdateUi(stageDbDataList[i]);
		}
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
