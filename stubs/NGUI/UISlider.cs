// Stands in for NGUI's UISlider and UIPopupList: a value kept in [0, 1], and a selection that sends OnSelectionChange.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;

	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	/// <summary>Gets functionName with the selected item; this object when unset.</summary>
	[HideInInspector] public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	[SerializeField] string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (!string.IsNullOrEmpty(functionName)) UICamera.Notify((eventReceiver != null) ? eventReceiver : gameObject, functionName, value);
		}
	}
}
