// Stands in for NGUI's UICheckbox: a checked state toggled by a tap, radio groups, and the OnActivate(bool) it sends.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	/// <summary>State reported once at Start; setting isChecked before Start sets this.</summary>
	public bool startsChecked = false;
	/// <summary>The other checkboxes under this root are unchecked when this one is checked.</summary>
	[HideInInspector] public Transform radioButtonRoot;
	[HideInInspector] public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;
	bool mStarted;

	public bool isChecked { get { return mChecked; } set { Set(value); } }

	void Start()
	{
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	/// <summary>A tap toggles the box, unless it is locked (disabled) or a checked radio button.</summary>
	void OnClick()
	{
		if (enabled && !(mChecked && radioButtonRoot != null)) Set(!mChecked);
	}

	void Set(bool state)
	{
		if (!mStarted) { mChecked = state; startsChecked = state; return; }
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		}
		mChecked = state;
		UICamera.Notify(gameObject, "OnActivate", state);
		if (eventReceiver != null && eventReceiver != gameObject && !string.IsNullOrEmpty(functionName))
			UICamera.Notify(eventReceiver, functionName, state);
	}
}
