// Stands in for NGUI's UIDraggablePanel and UIDragPanelContents: a scroll offset moving the panel's transform.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	Vector3 mStartPos;
	bool mHasStart;

	void Awake() { Remember(); }

	void Remember()
	{
		if (!mHasStart) { mStartPos = transform.localPosition; mHasStart = true; }
	}

	/// <summary>Scrolls by the given offset.</summary>
	public void MoveRelative(Vector3 relative)
	{
		Remember();
		transform.localPosition += relative;
	}

	/// <summary>Scrolls back to the start.</summary>
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStartPos;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}
