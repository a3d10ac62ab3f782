/*
 * Runs a vertical picker list. Init creates one entry object per data item, ActivateAndUpdateUi
 * shows the entries and stacks them around a chosen center index, and drags are forwarded to every
 * entry. Clicking the centered entry passes its index to the SortUiCtrl from the init data and
 * closes the list, while the close button and OnClick only close it. _centerUiIndex is the shared
 * state that UpdatePosByCenterUi lays out around, so it must be set before any layout call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ドロップダウンUiコントロールクラス.
/// </summary>
public class DropDownUiCtrl : UiCtrl 
{
	/// <summary>
	/// ドロップダウンコンテンツUiビルド.
	/// </summary>
	public PrefabLoader _dropDownContentsUiPl;

	/// <summary>
	/// 中央のドロップダウンコンテンツUiオブジェクト.
	/// </summary>
	public GameObject _CenterUi;

	/// <summary>
	/// ドロップダウンUiイニットデータクラス.
	/// </summary>
	private DropDownUiInitData _initData;

	/// <summary>
	/// 中央のドロップダウンコンテンツ Index.
	/// </summary>
	private int _centerUiIndex;

	/// <summary>
	/// 中央のドロップダウンコンテンツ Index.
	/// </summary>
	public int centerUiIndex
	{
		get{ return this._centerUiIndex; }
		set{ this._centerUiIndex = value; }
	}

	/// <summary>
	/// ドロップダウンコンテンツUiゲームオブジェクトのリスト.
	/// </summary>
	private List<GameObject> _uiList = new List<GameObject>();
	
	/// <summary>
	/// ドロップダウンコンテンツUiコントロールのリスト.
	/// </summary>
	private List<DropDownContentsUiCtrl> _uiCtrlList = new List<DropDownContentsUiCtrl>();

	/// <summary>
	/// イニット.
	/// </summary>
	/// <param name="initData">イニットデータ.</param>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		// The as-cast yields null for any other init data type, so the first Init then fails at
		// _uiDataList.
		this._initData = initData as DropDownUiInitData;
		
		// Entries are built only on the first Init; later calls keep the existing objects and
		// controllers and ignore a new data list.
		if(this._uiList.Count == 0)
		{
			int num = this._initData._uiDataList.Count;
			this._dropDownContentsUiPl.GetGoList(num, this._uiList);
			
			// Position i refers to the same entry in _uiList, _uiCtrlList and the data list, and
			// GetContentsUiData and the click index rely on that.
			for(int i = 0; i < num; ++i)
			{
				GameObject go = this._uiList[i] as GameObject;
				DropDownContentsUiData dropDownContentsUiData = this._initData._uiDataList[i];				
				DropDownContentsUiInitData dropDownContentsUiInitData = new DropDownContentsUiInitData(this, dropDownContentsUiData);
				DropDownContentsUiCtrl dropDownContentsUiCtrl = go.GetComponent<DropDownContentsUiCtrl>();
				
				dropDownContentsUiCtrl.Init(dropDownContentsUiInitData);
				this._uiCtrlList.Add(dropDownContentsUiCtrl);
			}
		}	
	}

	/// <summary>
	/// アクティベートアンドコンテンツの更新.
	/// </summary>
	/// <param name="index">Index.</param>
	public void ActivateAndUpdateUi(int index)
	{
		base.Activate();
		
		for(int i = 0; i < this._uiCtrlList.Count; ++i)
		{
			DropDownContentsUiCtrl dropDownContentsUiCtrl = this._uiCtrlList[i] as DropDownContentsUiCtrl;
			
			dropDownContentsUiCtrl.ActivateAndUpdateUi(i);
		}
		
		// The center is set after the entries are activated and before layout, and Immediately
		// places the list at once instead of animating it.
		this._centerUiIndex = index;
		this.UpdatePosByCenterUi(UpdatePosType.Immediately);
	}

	/// <summary>
	/// デアクティベート.
	/// </summary>
	public override void Deactivate()
	{
		foreach(DropDownContentsUiCtrl uiCtrl in this._uiCtrlList)
		{
			uiCtrl.Deactivate();
		}

		base.Deactivate();
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
	}

	/// <summary>
	/// 中央のドロップダウンコンテンツUiのIndexをセットする.
	/// </summary>
	/// <param name="index">中央のドロップダウンコンテンツUiのIndex.</param>
	public void SetCenterDropDownContentsUiCtrl(int index)
	{
		this._centerUiIndex = index;
	}

	/// <summary>
	/// スクロールポジションの更新.
	/// </summary>
	public void UpdatePosByCenterUi(UpdatePosType updateType)
	{
		// -1 means no center is chosen, and then no entry is moved.
		if(this._centerUiIndex == -1)
		{
			return;
		}

		for(int i = 0; i < this._uiCtrlList.Count; ++i)
		{
			DropDownContentsUiCtrl dropDownContentsUiCtrl = this._uiCtrlList[i] as DropDownContentsUiCtrl;
			
			// The PrefabLoader's own position is the anchor, where the centered entry lands.
			Vector3 centerUiPos = this._dropDownContentsUiPl.gameObject.transform.position;
			
			Vector3 uiSize = Vector3.zero;
			
			if(dropDownContentsUiCtrl.gameObject.GetComponent<BoxCollider>() != null)
			{
				uiSize = dropDownContentsUiCtrl.gameObject.GetComponent<BoxCollider>().size;
			}
			else
			{
				//BoxColliderが取れない時はバウンドで計算
				Bounds targetUiBounds = NGUIMath.CalculateRelativeWidgetBounds(dropDownContentsUiCtrl.gameObject.transform);
				uiSize = targetUiBounds.size;
			}

			// Each entry sits num steps of its own height below the anchor. For example, with
			// center 2 and height 40, entry 0 goes to y+80, entry 2 to y and entry 3 to y-40. Only
			// y changes; x and z keep the entry's current values.
			int num = i - this._centerUiIndex;				
			Vector3 dropDownUiPos = dropDownContentsUiCtrl.transform.position;
			dropDownUiPos.y = centerUiPos.y - uiSize.y * num;

			// An update type other than Immediately or Animation computes the positions but moves
			// nothing.
			if(updateType == UpdatePosType.Immediately)
			{
				dropDownContentsUiCtrl.transform.position = dropDownUiPos;
			}
			else if(updateType == UpdatePosType.Animation)
			{
				dropDownContentsUiCtrl.StartMoveToTargetPos(dropDownUiPos);	
			}
		}
	}

	/// <summary>
	/// ドロップダウンコンテンツUiデータを取得する.
	/// </summary>
	/// <returns>index目のドロップダウンコンテンツコントロールクラスが保持してるドロップダウンコンテンツUiデータクラス.</returns>
	/// <param name="index">取得したいドロップダウンコンテンツクラス</param>
	public DropDownContentsUiData GetContentsUiData(int index)
	{
		// index must lie within the built entries, otherwise the list indexer throws.
		DropDownContentsUiCtrl uiCtrl = this._uiCtrlList[index] as DropDownContentsUiCtrl;
		return uiCtrl.GetContentsUiData();
	}

	/// <summary>
	/// ドラッグイベント.
	/// </summary>
	/// <param name="delta">デルタ.</param>
	public void HandleDragEvent(Vector2 delta)
	{
		foreach(DropDownContentsUiCtrl uiCtrl in this._uiCtrlList)
		{
			uiCtrl.HandleDragEvent(delta);
		}
	}
	
	/// <summary>
	/// ドロップダウンコンテンツのイベント.
	/// </summary>
	/// <param name="index">Index.</param>
	public void HandleClickContentsUiEvent(int index)
	{
		// Clicks on entries other than the centered one are ignored, and the sort UI is told
		// before the list closes.
		if(this._centerUiIndex == index)
		{
			this._initData._sortUiCtrl.HandleClickContentsUiEvent(index);			
			this.Deactivate();
		}
	}

	/// <summary>
	/// 閉じるボタンイベント.
	/// </summary>
	public void HandleClickCloseBt()
	{
		this.Deactivate();
	}

	/// <summary>
	/// OnClick.
	/// </summary>
	public void OnClick()
	{
		this.Deactivate();
	}
}
