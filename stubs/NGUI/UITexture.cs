// Stands in for NGUI's UITexture: a widget owning the material it is given; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	/// <summary>Snaps the position to whole pixels.</summary>
	public void MakePositionPerfect() { base.MakePixelPerfect(); }
}
