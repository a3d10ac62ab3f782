/*
 * Shows one area of a world at a time and slides the world panel so that area's indicator sits on
 * a target marker. ActivateAndUpdateUi stores the start index and loads the world's area data, and
 * Activate hides every area UI. The arrow handlers record the old index, step the current one and
 * call UpdateUi. UpdateUi matches area UIs to area data by area number rather than by array
 * position, deactivating the old area's UI and activating the new one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 世界ui
/// </summary>
public class WorldUiCtrl : UiCtrl
{
	//============================================================
	// 変数
	//============================================================
	/// <summary>
	/// world_ui
	/// </summary>
	public GameObject _worldUi;
	/// <summary>
	/// target_area_indicator_pos
	/// </summary>
	public GameObject _targetAreaIndicatorPos;

	public GameObject AreaSelectUi;

	/// <summary>
	///  章uiのリスト
	/// </summary>
	public GameObject[] _areaUiList;

	/// <summary>
	/// 世界番号
	/// </summary>
	public int _WorldNo;
	public GameObject _areaIndicatorUi;

	/// <summary>
	/// アレア_旧_IDX
	/// </summary>
	private int _oldAreaUiIndex;

	/// <summary>
	/// アレア_INDEX
	/// </summary>
	private int _curAreaUiIndex;

	private List<AreaDbData> _areaDbDataList;


	//============================================================
	// Methods
	//============================================================
	public void ActivateAndUpdateUi(int worldNo, int curAreaIndex)
	{
		_curAreaUiIndex = curAreaIndex;
		_areaDbDataList = null;
		AreaDbMgr.Instance.GetAreaDbDataList(worldNo, ref _areaDbDataList);
		Activate();
	}


	public override void Activate()
	{
		base.Activate();

		// area_uiを非表示にする
		foreach(GameObject go in _areaUiList)
		{
			NGUITools.SetActive(go, false);
		}
	}


	// 表示更新
	public void UpdateUi()
	{
		if(0 <= _oldAreaUiIndex && _oldAreaUiIndex < _areaUiList.Length)
		{
			AreaDbData areaDbData = _areaDbDataList[_oldAreaUiIndex];
			foreach(GameObject oldAreaUi in _areaUiList)
			{
				AreaUiCtrl oldAreaUiCtrl = oldAreaUi.GetComponent<AreaUiCtrl>();
				if(oldAreaUiCtrl._areaNo == areaDbData.areaNo)
				{
					// 非アクティブ
					oldAreaUiCtrl.Deactivate();
					break;
				}
			}
		}

		AreaDbData curAreaDbData = _areaDbDataList[_curAreaUiIndex];
		foreach(GameObject curAreaUi in _areaUiList)
		{
			AreaUiCtrl curAreaUiCtrl = curAreaUi.GetComponent<AreaUiCtrl>();
			if(curAreaUiCtrl._areaNo == curAreaDbData.areaNo)
			{
				// アクティブ
				curAreaUiCtrl.Activate();

				// ワールドの表示位置の調整
				float diff = _targetAreaIndicatorPos.transform.position.x - curAreaUiCtrl._AreaIndicatorUi.transform.position.x;
				Vector3 pos = _worldUi.transform.position;
				pos.x += diff;
				_worldUi.transform.position = pos;

				break;
			}
		}
	}


	public int GetActivatedAreaId()
	{
		// Like UpdateUi, the shown area is taken from the area data, not from the UI array position.
		return _areaDbDataList[_curAreaUiIndex].areaNo;
	}


	// 左矢印ボタンを押した場合
	public void HandleClickLeftArrowBtCtrl()
	{
		if(_curAreaUiIndex > 0)
		{
			// Storing the old index first lets UpdateUi deactivate the area being left.
			_oldAreaUiIndex = _curAreaUiIndex;
			_curAreaUiIndex--;

			UpdateUi();
		}
	}


	// 右矢印ボタンを押した場合
	public void HandleClickRightArrowBtCtrl()
	{
		// The bound comes from the UI array length, while the index also reads _areaDbDataList, so
		// that list needs at least as many entries as the array.
		int lastAreaUiListIndex = _areaUiList.Length - 1;
		if(_curAreaUiIndex < lastAreaUiListIndex)
		{
			_oldAreaUiIndex = _curAreaUiIndex;
			_curAreaUiIndex++;

			UpdateUi();
		}
	}
}
