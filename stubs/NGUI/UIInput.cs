// Stands in for NGUI's UIInput: holds the typed text (shown in its label, the default text while it is empty), sends OnInput per change and OnSubmit on enter.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum KeyboardType { Default }

	public UILabel label;
	public int maxChars = 0;
	public KeyboardType type = KeyboardType.Default;
	/// <summary>Gets OnInput and functionName; this object when unset.</summary>
	[HideInInspector] public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	string mText = "";
	string mDefaultText = "";

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; text = mText; }
	}

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null) label.text = (mText.Length > 0) ? mText : mDefaultText;
		}
	}

	/// <summary>Types chars one by one: '\b' deletes, '\n' or '\r' submits, the rest is added up to maxChars.</summary>
	public void Append(string chars)
	{
		foreach (char c in chars)
		{
			if (c == '\n' || c == '\r') { Submit(); continue; }
			if (c == '\b')
			{
				if (mText.Length == 0) continue;
				text = mText.Substring(0, mText.Length - 1);
			}
			else if (maxChars <= 0 || mText.Length < maxChars) text = mText + c;
			else continue;
			Send("OnInput");
		}
	}

	public void Submit() { if (!string.IsNullOrEmpty(functionName)) Send(functionName); }

	void Send(string message)
	{
		UICamera.Notify((eventReceiver != null) ? eventReceiver : gameObject, message, null);
	}
}
