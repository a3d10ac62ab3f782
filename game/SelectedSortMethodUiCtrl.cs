/*
 * Shows the chosen sort method's label over two background sprites and passes clicks on it to the
 * owning sort UI given in its init data.
 */
using UnityEngine;

public class SelectedSortMethodUiCtrl : UiCtrl 
{
	public UILabel   _selectedSortMethodLb;
	public UISlicedSprite _selectedSortMethodBgSp1;
	public UISlicedSprite _selectedSortMethodBgSp2;
	
	private SelectedSortMethodUiInitData _initData;


	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// Init must run before a click, since the click is forwarded through _initData; init data
		// of any other type leaves it null.
		_initData = initData as SelectedSortMethodUiInitData;
	}

    public void HandleClickSortMethodSelectBt()
    {
		 _initData._sortUiCtrl.HandleClickSortMethodSelectBt();
    }
	
    /// <summary>
    /// Multiplies rather than sets the x scale, so two calls with 2 give four times the width.
    /// </summary>
    public void SetAdjustSizeX(float xScale) {
		var currentScale = _selectedSortMethodBgSp1.transform.localScale;
		_selectedSortMethodBgSp1.transform.localScale = new Vector3(currentScale.x * xScale, currentScale.y, currentScale.z);

		currentScale = _selectedSortMethodBgSp2.transform.localScale;
		_selectedSortMethodBgSp2.transform.localScale = new Vector3(currentScale.x * xScale, currentScale.y, currentScale.z);
    }
}

public class SelectedSortMethodUiInitData : IUiInitData
{
    public SortUiCtrl _sortUiCtrl { get; private set; }
	
	public SelectedSortMethodUiInitData(SortUiCtrl sortUiCtrl)
	{		
		_sortUiCtrl = sortUiCtrl;
	}
}
