/*
 * Horizontal swiping strip of deck pages for the picker. ActivateAndUpdateUi marks the starting
 * page, builds one page per deck from a prefab loader, then shifts the strip so that page sits at
 * the centre. Page spacing is the prefab width plus margin, used here and through
 * GetDistBetweenUi. Page colliders are switched off during a swipe and back on when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeSelectDeckListCtrl : HorizontalSwipingUiListCtrl
{
    public ModeSelectDeckUiCtrl _ModeSelectDeckUiCtrl;
	public PrefabLoader _MissionModeSelectDeckContentsPl;
    
    private List<GameObject> _deckContentsUiList = new List<GameObject>();
	
	
	#region Properties

    /// <summary>
    /// Counts the page objects fetched by the last UpdateUi.
    /// </summary>
    public override int _uiCount
    {
        get
        {
            return _deckContentsUiList.Count;
        }
    }
	#endregion
    
	#region Init & Uninit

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

	#endregion
	
	
	#region ActivateAndUpdateUi & UpdateUi

	public void ActivateAndUpdateUi(int currentDeckIdx, List<DeckCvData> deckCvDataList)
	{
		// Data
    	SetSelectedAreaInfoUiIndex(currentDeckIdx);
		
		// Ui
		UpdateUi(deckCvDataList);
		
		// 바뀌는 index로 셋팅될 수 있도록 Pos 이동				
		Vector3 pos = gameObject.transform.position;		
		// Shifts the strip left by one page spacing per index from the centre. Example: width 300,
		// margin 20 and index 2 give adjustMoveDirCenter - 640.
		pos.x = adjustMoveDirCenter - (_MissionModeSelectDeckContentsPl._goSize.x + _MissionModeSelectDeckContentsPl._horizontalMargin) * currentDeckIdx;	             
        gameObject.transform.position = pos;
	}
	
	public void UpdateUi(List<DeckCvData> deckCvDataList)
	{
    	// Data
        var uiCount = deckCvDataList.Count;
		
		// Ui
		_MissionModeSelectDeckContentsPl.GetGoList(uiCount, _deckContentsUiList, null);

        for (int idx = 0; idx < uiCount; ++idx)
        {
            var deckContentsUiCtrl = _deckContentsUiList[idx].GetComponent<ModeSelectDeckContentsUiCtrl>();
        	
			if (idx < uiCount)
        	{
	            var deckCvData = deckCvDataList[idx];
				
				// Ui
				deckContentsUiCtrl.Init();
				deckContentsUiCtrl.ActivateAndUpdateUi(this, idx, deckCvData);
			}
        }
	}

	#endregion ActivateAndUpdateUi & UpdateUi
	

	#region Update Sub

	protected override float GetDistBetweenUi()
	{
		return _MissionModeSelectDeckContentsPl._goSize.x + _MissionModeSelectDeckContentsPl._horizontalMargin;
	}
	
	#endregion Update Sub
	
	
	#region EventHandler Callback

	public override void HandleStartHorizontalSwipingEvent()
	{
		base.HandleStartHorizontalSwipingEvent();
		
		// Page colliders stay off while swiping, so touches on the pages are not picked up
		// mid-swipe.
		DragBoxColliderController(_deckContentsUiList, false);
	}

	public override void HandleEndHorizontalSwipingEvent()
	{
		base.HandleEndHorizontalSwipingEvent();

		DragBoxColliderController(_deckContentsUiList, true);
	}

	#endregion EventHandler Callback
}
