// Stands in for NGUI's UIPanel, UIDrawCall and UIRoot: a panel knows its widgets and counts one draw call per material.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	readonly List<UIWidget> mWidgets = new List<UIWidget>();

	public BetterList<UIDrawCall> drawCalls
	{
		get
		{
			BetterList<UIDrawCall> list = new BetterList<UIDrawCall>();
			List<Material> mats = new List<Material>();
			foreach (UIWidget w in mWidgets)
			{
				Material mat = w.material;
				if (mat != null && !mats.Contains(mat)) { mats.Add(mat); list.Add(new UIDrawCall()); }
			}
			return list;
		}
	}

	internal void AddWidget(UIWidget w) { if (!mWidgets.Contains(w)) mWidgets.Add(w); }

	public void RemoveWidget(UIWidget w) { mWidgets.Remove(w); }
}

public class UIDrawCall
{
}

public class UIRoot : MonoBehaviour
{
}
