// Stands in for NGUI's UIButton and UIImageButton: an enabled flag (a disabled button takes no taps) and the pressed colour.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }
}

public class UIImageButton : MonoBehaviour
{
	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }
}
