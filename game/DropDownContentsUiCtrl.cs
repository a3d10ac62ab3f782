using UnityEngine;

/// <summary>
/// One entry of a drop-down: shows its caption, moves toward the position its list gives it and
/// reports clicks and drags to the list.
/// </summary>
public class DropDownContentsUiCtrl : UiCtrl
{
	public UILabel _nameLb;

	private DropDownContentsUiInitData _initData;

	private int _index;

	private bool _isMoving = false;

	private Vector3 _targetPos;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		this._initData = initData as DropDownContentsUiInitData;
	}

	public void ActivateAndUpdateUi(int index)
	{
		Activate();

		this._index = index;

		if(this._initData._uiData._isCapId)
		{
			this._nameLb.text = CapDbMgr.GetCap(this._initData._uiData._capIdOrCap);
		}
		else
		{
			this._nameLb.text = this._initData._uiData._capIdOrCap;
		}
	}

	public void StartMoveToTargetPos(Vector3 targetPos)
	{
		this._targetPos = targetPos;
		this._isMoving = true;
	}

	/// <summary>
	/// Moves at ClientViewConstData.DropDownContentsUiSpeed units per second.
	/// </summary>
	protected override void UpdateUiPerTick()
	{
		base.UpdateUiPerTick();

		if(this._isMoving)
		{
			// The list only moves entries up and down.
			Vector3 pos = transform.position;
			float diff = this._targetPos.y - pos.y;
			float moveDist = ClientViewConst._data.DropDownContentsUiSpeed * Time.deltaTime;

			if(Mathf.Abs(diff) <= moveDist)
			{
				pos.y = this._targetPos.y;
				this._isMoving = false;
			}
			else
			{
				pos.y += (diff > 0) ? moveDist : -moveDist;
			}

			transform.position = pos;
		}
	}

	public DropDownContentsUiData GetContentsUiData()
	{
		return this._initData._uiData;
	}

	public void HandleDragEvent(Vector2 delta)
	{
		this._isMoving = false;

		Vector3 pos = transform.localPosition;
		pos.y += delta.y;
		transform.localPosition = pos;
	}

	/// <summary>
	/// A click on the centre entry selects it; any other entry is first brought to the centre.
	/// </summary>
	void OnClick()
	{
		DropDownUiCtrl dropDownUiCtrl = this._initData._dropDownUiCtrl;

		if(dropDownUiCtrl.centerUiIndex == this._index)
		{
			dropDownUiCtrl.HandleClickContentsUiEvent(this._index);
		}
		else
		{
			dropDownUiCtrl.SetCenterDropDownContentsUiCtrl(this._index);
			dropDownUiCtrl.UpdatePosByCenterUi(UpdatePosType.Animation);
		}
	}

	void OnDrag(Vector2 delta)
	{
		this._initData._dropDownUiCtrl.HandleDragEvent(delta);
	}
}
