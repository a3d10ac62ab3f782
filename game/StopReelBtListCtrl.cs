using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes one stop button per reel, left to right, and passes the slot machine's events on to them.
/// </summary>
public class StopReelBtListCtrl : UiCtrl
{
	public PrefabLoader _stopReelBtPl;

	[System.NonSerialized]
	public List<GameObject> _GoList = new List<GameObject>();

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		StopReelBtListInitData listInitData = initData as StopReelBtListInitData;

		List<GameObject> reelUiList = new List<GameObject>();
		listInitData._smUiCtrl.GetReelUiList(reelUiList);

		_stopReelBtPl.GetGoList(reelUiList.Count, _GoList);
		for (int i = 0; i < reelUiList.Count; i++)
		{
			_GoList[i].GetComponent<StopReelBtCtrl>().Init(new StopReelBtInitData(listInitData._smUiCtrl, i, this));
		}
	}

	public override void Activate()
	{
		base.Activate();

		foreach (GameObject go in _GoList)
		{
			go.GetComponent<StopReelBtCtrl>().Activate();
		}
	}

	public override void Deactivate()
	{
		foreach (GameObject go in _GoList)
		{
			go.GetComponent<StopReelBtCtrl>().Deactivate();
		}

		base.Deactivate();
	}

	/// <summary>
	/// Null when there is no button for that reel.
	/// </summary>
	public StopReelBtCtrl GetStopReelBtCtrl(int index)
	{
		if (index < 0 || index >= _GoList.Count)
		{
			return null;
		}

		return _GoList[index].GetComponent<StopReelBtCtrl>();
	}

	public void HandleActivateEvent()
	{
		foreach (GameObject go in _GoList)
		{
			go.GetComponent<StopReelBtCtrl>().HandleActivateEvent();
		}
	}

	public void HandleClickSpinBtEvent()
	{
		foreach (GameObject go in _GoList)
		{
			go.GetComponent<StopReelBtCtrl>().HandleClickSpinBtEvent();
		}
	}

	public void HandleClickReelBtEvent(int index)
	{
		GetStopReelBtCtrl(index).HandleClickReelBtEvent();
	}

	/// <summary>
	/// A button reports here when its reel was stopped; each reel keeps its own stopped state, so
	/// the list has nothing more to do.
	/// </summary>
	public void HandleStopReelBtClicked(int index)
	{
	}
}

public class StopReelBtListInitData : IUiInitData
{
	public SlotMachUiCtrl _smUiCtrl;

	public StopReelBtListInitData(SlotMachUiCtrl smUiCtrl)
	{
		this._smUiCtrl = smUiCtrl;
	}
}
