/*
 * Pages through the players of one raid, five per page by default, using rows from a prefab
 * loader. ActivateAndUpdateAfterMove takes RaiderSceneUiData, sorts its raiders by damage, starts
 * at the first page and draws it. The page buttons change _curPage and redraw from the stored
 * list, and UpdateUi refreshes _maxPage for the next click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Ent = Entity;

public class RaiderSceneUiCtrl : SceneUiCtrl
{
	public PrefabLoader	_RaiderContentsUiPl;
	RaiderSceneUiData	_raiderSceneUiData;
	public UILabel		_pageLb;

	List<GameObject> _raiderContentsUiList = new List<GameObject>();
	/// <summary>
	/// Rows per page; start, end and the page count all derive from it.
	/// </summary>
	public int _maxSlotCount = 5;
	/// <summary>
	/// Zero-based page index, set to 0 when data arrives.
	/// </summary>
	int	_curPage = -1;
	int	_maxPage = -1;

	public RaiderSceneUiCtrl() : base()
	{}

	void Awake()
	{
		AwakeUi(UiId.RaiderSceneUi);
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
    
    public override void Activate()
    {
		base.Activate();
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
		base.ActivateAndUpdateAfterMove(uiData);

		_curPage = 0;
		_raiderSceneUiData = uiData as RaiderSceneUiData;
		// Sorts by accumulated damage, highest first. List.Sort is not stable, so tied raiders
		// keep no set order.
		_raiderSceneUiData._raiderCvDataList.Sort((left, right) => {
			if(left._accDamage < right._accDamage){
				return 1;
			}
			else if(left._accDamage > right._accDamage){
				return -1;
			}
			return 0;
		});

		UpdateUi(_raiderSceneUiData._raiderCvDataList);
	}


	public void UpdateUi(List<RaiderCvData> raiderCvDataList)
	{
		// Asks the loader for _maxSlotCount row objects in the list, whatever the page holds.
		_RaiderContentsUiPl.GetGoList(_maxSlotCount, _raiderContentsUiList);

		// E.g. 12 raiders on page 2 give start 10 and end 15, clamped to 12, so two rows are
		// filled and the loop below hides the other three.
		int start = _maxSlotCount * _curPage;
		int end = start + _maxSlotCount;
		if(end >= raiderCvDataList.Count){
			end = raiderCvDataList.Count;
		}

		int contentIndex = 0;
		for(; start<end; ++start){
			var raiderContentsUiCtrl = _raiderContentsUiList[contentIndex].GetComponent<RaiderContentsUiCtrl>();
			if(start < raiderCvDataList.Count){
				var raiderCvData = raiderCvDataList[start];
				raiderContentsUiCtrl.ActivateAndUpdateUi(raiderCvData);
			}
			else{
				raiderContentsUiCtrl.Deactivate();
			}
			contentIndex ++;
		}

		while(contentIndex < _maxSlotCount){
			var raiderContentsUiCtrl = _raiderContentsUiList[contentIndex].GetComponent<RaiderContentsUiCtrl>();
			raiderContentsUiCtrl.Deactivate();
			contentIndex ++;
		}

		// Integer division gives the last page index, e.g. 12 raiders give 11 / 5 = 2, shown as
		// "1/3"; an empty list gives -1 / 5 = 0.
		_maxPage = (raiderCvDataList.Count - 1) / _maxSlotCount;
		_pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
	}

	public void HandleClickBackBt()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay("ui_back");

		RaidSceneUiCtrl.MoveUi (this);
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {
			RaidSceneUiCtrl.MoveUi (this);
		}
	}

	public void HandleClickPrevPageBt()
	{
		// Clamped at the first page, so a click there redraws the same page.
		int page = _curPage - 1;
		if(page < 0){
			page = 0;
		}

		_curPage = page;
		UpdateUi(_raiderSceneUiData._raiderCvDataList);
	}

	public void HandleClickNextPageBt()
	{
		// Clamped at _maxPage, which the previous UpdateUi computed.
		int page = _curPage + 1;
		if(page > _maxPage){
			page = _maxPage;
		}

		_curPage = page;
		UpdateUi(_raiderSceneUiData._raiderCvDataList);
	}


	protected override void InitForTest()
	{
		base.InitForTest();
	}
}

/// <summary>
/// Turns each player record into RaiderCvData paired with the raid's max guts, which the rows use
/// for the percentage.
/// </summary>
public class RaiderSceneUiData : IUiData
{
	public RaiderSceneUiData(List<Ent.RaidPlayerRecord> playerRecords, int raidKaizinMaxGuts)
	{
		_raiderCvDataList = new List<RaiderCvData>();
		foreach(var pr in playerRecords){
			_raiderCvDataList.Add(new RaiderCvData(pr, raidKaizinMaxGuts));
		}
		_raidKaizinMaxGuts = raidKaizinMaxGuts;
	}

	public List<RaiderCvData> _raiderCvDataList	{ get; private set; }
	public int _raidKaizinMaxGuts { get; private set; }
}
