/*
 * A material card thumbnail that keeps its own checked flag and a pick-number badge. A click flips
 * the flag and sends a request, and the picker then numbers or renumbers the badges.
 */
using UnityEngine;

public class MaterialPartsCardStatThumbUiCtrl : PartsCardStatThumbUiCtrl
{
	public UILabel _selectedNoLb;

	public UISprite _selectedNoSp;

	private bool _isChecked;

	private int _selectedNo;

	public bool isChecked
	{
		get
		{
			return _isChecked;
		}
		set
		{
			_isChecked = value;
		}
	}

	/// <summary>
	/// The badge is hidden whenever the thumbnail is activated.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		_selectedNoSp.gameObject.SetActive(false);
		_selectedNoLb.gameObject.SetActive(false);
	}

	public override void Reset()
	{
		base.Reset();
		ResetSelectedNo();
		_isChecked = false;
	}

	/// <summary>
	/// Clears the number, hides the badge and tints the thumbnail white again, when the thumbnail
	/// control exists.
	/// </summary>
	public void ResetSelectedNo()
	{
		_selectedNo = 0;
		_selectedNoLb.gameObject.SetActive(false);
		_selectedNoSp.gameObject.SetActive(false);
		if (_partsCardThumbUiCtrl != null)
		{
			_partsCardThumbUiCtrl.UpdateColor(Color.white);
		}
	}

	/// <summary>
	/// Shows the badge with the given number and tints the thumbnail with the configured selection
	/// color.
	/// </summary>
	public void UpdateSelectedNo(int selectedNo)
	{
		_selectedNo = selectedNo;
		_selectedNoLb.gameObject.SetActive(true);
		_selectedNoSp.gameObject.SetActive(true);
		_selectedNoLb.text = _selectedNo.ToString();
		Color tintColor_Select = ClientViewConst._setting._tintColor_Select;
		_partsCardThumbUiCtrl.UpdateColor(tintColor_Select);
	}

	/// <summary>
	/// Clicks are ignored while the not-selectable sprite is visible. The flag is flipped before
	/// the request is sent, and the picker may set it back to false when the pick limit is reached.
	/// </summary>
	private void OnClick()
	{
		if (!_unableSelectSp.activeInHierarchy)
		{
			_isChecked = !_isChecked;
			CvEventMgr.SendReqSetCheckedMaterialEvent(new CvEventMgr.SetReqCheckedMaterialEventArgs(_slotIndex, _partsCardDataCv._no, _isChecked));
			ClientViewConst._soundMgrCtrl.PlayEffectSound("base_select");
		}
	}
}
