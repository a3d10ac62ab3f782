/*
 * Logs the press state and the horizontal drag delta to the Unity console, and does nothing else.
 */
using UnityEngine;

/// <summary>
/// OnClick.
/// </summary>
public class ChangeCharBtCtrl:UiCtrl
{
	void OnPress(bool pressed)
	{
		Debug.Log("OnPress " + pressed);
	}

	void OnDrag(Vector2 Delta)
	{
		Debug.Log("OnDrag x : " + Delta.x);
	}
}
