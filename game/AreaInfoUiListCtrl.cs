/*
 * Shows a horizontally swipeable row of area info panels for one world, built from a prefab pool.
 * ActivateAndUpdateUi keeps only the world's areas whose unlock level the player has reached. It
 * fills one panel per remaining area, deactivates any surplus pooled objects, and shifts the row
 * so the given area index sits at the centre. The shift uses the same panel width plus margin that
 * GetDistBetweenUi reports to the swiping base class. Item colliders are switched off while a
 * swipe is in progress.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AreaInfoUiListCtrl : HorizontalSwipingUiListCtrl
{
	/// <summary>
	/// Counts the pooled objects in the list, including any deactivated surplus, not only the areas
	/// shown.
	/// </summary>
	public override int _uiCount
	{
		get{ return _areaInfoUiList.Count; }
	}
	
	
	
	public NormalAreaSelectPageUiCtrl _areaSelectUiCtrl;
	public PrefabLoader _areaInfoUiPl;
	
	

	private List<GameObject> _areaInfoUiList = new List<GameObject>();
	private int _worldNo;
	private List<AreaDbData> _areaDbDataList;
	
	
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);	
	}
	
	
	
	public override void Uninit()
	{
		base.Uninit();	
	}
	
	
	
	public override void Reset()
	{
		base.Reset();	
	}
	
	
	
	public void ActivateAndUpdateUi(int worldNo, int curAreaIndex)
	{
		_worldNo = worldNo;
		this.SetSelectedAreaInfoUiIndex(curAreaIndex);
		int playerLv = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel();
		
		// Cleared so the database manager fills a fresh list through the ref parameter.
		_areaDbDataList = null;
		AreaDbMgr.Instance.GetAreaDbDataList(_worldNo, ref _areaDbDataList);
		List<AreaDbData> tempAreaDbDataList = new List<AreaDbData>();
		foreach (AreaDbData areaDbData in _areaDbDataList)
		{
            // Areas whose unlock level is above the player's level are left out of the row.
            if (areaDbData.unlockLevel <= playerLv)
            {
                tempAreaDbDataList.Add(areaDbData);
            }
		}
		
		this.Activate();
		this.UpdateUi(tempAreaDbDataList);
		
		
		Vector3 pos = this.gameObject.transform.position;
		// Each step is one panel width plus margin; for example, width 400, margin 20 and index 2
		// put the row 840 units left of adjustMoveDirCenter.
		pos.x = this.adjustMoveDirCenter - (_areaInfoUiPl._goSize.x + _areaInfoUiPl._horizontalMargin) * curAreaIndex;
		this.gameObject.transform.position = pos;
	}
	
	
	
	public override void Activate()
	{
		base.Activate();
	}
	
	
	public void UpdateUi(List<AreaDbData> areaDbDataList)
	{
		_areaInfoUiPl.GetGoList(areaDbDataList.Count, _areaInfoUiList);
		for (int i = 0; i < _areaInfoUiList.Count; i++) {
			AreaInfoUiCtrl areaInfoUiCtrl = _areaInfoUiList[i].GetComponent<AreaInfoUiCtrl>();
			if (i < areaDbDataList.Count) {
				AreaDbData areaDbData = areaDbDataList[i];
				
				areaInfoUiCtrl.ActivateAndUpdateUi(this, i, areaDbData);
			} else {
				areaInfoUiCtrl.Deactivate();
			}
		}
	}
	
	
	protected override float GetDistBetweenUi()
	{
		return _areaInfoUiPl._goSize.x + _areaInfoUiPl._horizontalMargin;
	}
	
	
	public override void HandleStartHorizontalSwipingEvent()
	{
	    base.HandleStartHorizontalSwipingEvent();
		
		// The item list is passed false when a swipe starts and true again when it ends.
		this.DragBoxColliderController(_areaInfoUiList, false);
	}
	
	
	public override void HandleEndHorizontalSwipingEvent()
	{
		base.HandleEndHorizontalSwipingEvent();
		
		this.DragBoxColliderController(_areaInfoUiList, true);
	}
}	
