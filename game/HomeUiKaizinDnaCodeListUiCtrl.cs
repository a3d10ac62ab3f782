/*
 * Manages a fixed row of DNA code slot buttons for one DNA set. Init gives each button its array
 * index. UpdateAndActivate replaces the kept codes with the set's codes, or with none for a null
 * set, then activates the row and redraws it. Activate deactivates each slot button, and UpdateUi
 * brings each one back through ActivateAndUpdateUi, either empty or with a code.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeUiKaizinDnaCodeListUiCtrl : UiCtrl
{
	public GameObject[] _KaizinDnaCodeUiList;
	
	private List<DnaCodeCvData> _dnaCodeCvDataList = new List<DnaCodeCvData>();
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		for(int i = 0; i < _KaizinDnaCodeUiList.Length; i++)
		{
			HomeUiKaizinDnaCodeBtInitData homeuiKaizinDnaCodeBtInitData = new HomeUiKaizinDnaCodeBtInitData(i);
			GameObject  kaizinDnaCodeBt = _KaizinDnaCodeUiList[i];
			kaizinDnaCodeBt.GetComponent<HomeUiKaizinDnaCodeBtCtrl>().Init(homeuiKaizinDnaCodeBtInitData);
		}
	}

	public override void Uninit()
	{
		for(int i = 0; i < _KaizinDnaCodeUiList.Length; i++)
		{
			GameObject kaizinDnaCodeBt = _KaizinDnaCodeUiList[i];
			kaizinDnaCodeBt.GetComponent<HomeUiKaizinDnaCodeBtCtrl>().Uninit();
		}
		
		base.Uninit();
	}

	public void UpdateAndActivate(DnaSetCvData dnaSetCvData)
	{
		_dnaCodeCvDataList.Clear();
		
		if(dnaSetCvData != null)
		{
			// The list is rebuilt on every call, so codes from an earlier set never remain.
			_dnaCodeCvDataList.AddRange(dnaSetCvData._dnaCodeCvDataArray);
		}
		
		Activate();
		UpdateUi();
	}
	
	public override void Activate()
	{
		base.Activate();
		for(int i = 0; i < _KaizinDnaCodeUiList.Length; i++)
		{
			GameObject kaizinDnaCodeBt = _KaizinDnaCodeUiList[i];
			kaizinDnaCodeBt.GetComponent<HomeUiKaizinDnaCodeBtCtrl>().Deactivate();
		}
	}
	
	public void UpdateUi()
	{
		// The first pass clears every slot.
		for(int i = 0; i < _KaizinDnaCodeUiList.Length; i++)
		{
			GameObject kaizinDnaCodeBt = _KaizinDnaCodeUiList[i];
			kaizinDnaCodeBt.GetComponent<HomeUiKaizinDnaCodeBtCtrl>().ActivateAndUpdateUi(null);
		}
		
		// The second pass places each code at its DB pieceNo slot. pieceNo must be below the
		// slot count.
		foreach (DnaCodeCvData dnaCodeCvData in _dnaCodeCvDataList)
		{
			DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(dnaCodeCvData._dnaCodeDbId);
			// If two codes share a pieceNo, the later one in the list is the one shown.
			GameObject kaizinDnaCodeBt = _KaizinDnaCodeUiList[dnaCodeDbData.pieceNo];
			kaizinDnaCodeBt.GetComponent<HomeUiKaizinDnaCodeBtCtrl>().ActivateAndUpdateUi(dnaCodeCvData);
		}
	}
	
	public override void Reset()
	{
		base.Reset();
	}

	/// <summary>
	/// Returns the slot by array index, which matches the index given to that button in Init.
	/// </summary>
	public GameObject GetKaizinDnaCodeUi(int index)
	{
		GameObject kaizinDnaCodeBt = _KaizinDnaCodeUiList[index];
		return kaizinDnaCodeBt;
	}
}
