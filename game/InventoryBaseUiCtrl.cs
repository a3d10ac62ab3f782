/*
 * Base for inventory UIs whose info display cycles through categories. Clicking the rotator button
 * advances the current index, wrapping to 0 at the maximum, then calls UpdateInfoRotation.
 * Subclasses override it and InitInfoRotation, which runs after each move.
 */
using System.Collections.Generic;

public class InventoryBaseUiCtrl : UiCtrl 
{
	public InventoryInfoRotatorBtCtrl	_infoRotatorBt;

	protected int						_currentInfoRotation;
	protected int						_maxInfoRotationCount;
	protected List<string>				_infoCategoryLbCapIdList;

	public void HandleClickInfoRotatorBt()
	{
		_currentInfoRotation++;
		// With a maximum of 3, index 2 steps to 3 and wraps to 0; with a maximum of 0 the index
		// stays 0.
		if (_currentInfoRotation >= _maxInfoRotationCount) {
			_currentInfoRotation = 0;
		}
		
		UpdateInfoRotation();
	}

	public void ChangeRotatorBt(int curInfoRotation)
	{
		_currentInfoRotation = curInfoRotation;
		// Values at or above the maximum reset to 0; negative values are kept as given.
		if (_currentInfoRotation >= _maxInfoRotationCount) {
			_currentInfoRotation = 0;
		}
		
		UpdateInfoRotation();
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		_infoCategoryLbCapIdList = new List<string>();
		// The rotator button is optional; without it only ChangeRotatorBt changes the index.
		if (_infoRotatorBt) {
			_infoRotatorBt._inventoryUiCtrl = this;
		}
	}
	
	public override void Uninit()
	{
		_infoCategoryLbCapIdList.Clear();
		base.Uninit();
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		InitInfoRotation();
	}
	
	protected virtual void InitInfoRotation() {}
	protected virtual void UpdateInfoRotation() {}
}
