/*
 * Cycles a button's label through a list of caption ids. Init copies the ids and
 * ActivateAndUpdateUi starts at the first. Each click advances with wraparound, updates the label
 * and sends the new index to the method named _FuncName on _EventReceiver.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectionInfoRotatorBtCtrl : UiCtrl
{
	public UILabel _btNameLb; // ボタン名称用ラベル.
	public GameObject _EventReceiver; // イベント受取側ゲームオブジェクト.
	public string _FuncName; // 受取側メソッド.

	private List<string> _infoCapIdList = new List<string>(); // 付ける情報のリスト.

	public int _curBtNameIndex { get; private set; }


	#region member function

	public void Init(List<string> btNameList)
	{
		_infoCapIdList.Clear();
		// Copies the ids, so later changes to the caller's list do not affect the rotation.
		_infoCapIdList.AddRange(btNameList);
	}


	public void ActivateAndUpdateUi()
	{
		_curBtNameIndex = 0;

		Activate();
		UpdateUi();
	}

	public void UpdateUi()
	{
		// Indexes the list directly, so Init must have supplied at least one id.
		string capId = _infoCapIdList[_curBtNameIndex];
		string btName = CapDbMgr.GetCap(capId);
		
		// ボタン名をセットしておく.
		_btNameLb.text = btName;
	}

	private void OnClick()
	{
		_curBtNameIndex++;
		// With 3 ids, index 2 advances to 3 and wraps to 0.
		if (_curBtNameIndex >= _infoCapIdList.Count)
		{
			_curBtNameIndex = 0;
		}

		UpdateUi();
		
		// 受取側にindex送っちゃいましょ.
		_EventReceiver.SendMessage(_FuncName, _curBtNameIndex);
	}

	#endregion
}
