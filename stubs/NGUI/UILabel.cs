// Stands in for NGUI's UILabel: keeps and measures its text (colour tags such as [FF0000] and [-] take no room); nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;

	/// <summary>Set by the badge beside a number label; told of every new text.</summary>
	[System.NonSerialized] public NumberIconSizeController mNumberIconSizeController;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value;
			mChanged = true;
			if (mNumberIconSizeController != null) mNumberIconSizeController.CheckAndChangeNumberIconSize(value);
		}
	}

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; mChanged = true; } }

	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; mChanged = true; } }

	/// <summary>Width of the longest line and the line count, in units of the font size (the scale):
	/// half a unit for a Latin character, one for a wide one.</summary>
	public override Vector2 relativeSize
	{
		get
		{
			string s = mText ?? "";
			float width = 0f, line = 0f;
			int lines = 1;
			for (int i = 0; i < s.Length; ++i)
			{
				int tag = TagLength(s, i);
				if (tag > 0) { i += tag - 1; continue; }
				if (s[i] == '\n') { ++lines; line = 0f; continue; }
				line += (s[i] < 0x2E80) ? 0.5f : 1f;
				if (line > width) width = line;
			}
			return new Vector2(width, lines);
		}
	}

	/// <summary>Length of the colour tag ([RRGGBB] or [-]) starting at i, or 0.</summary>
	internal static int TagLength(string s, int i)
	{
		if (s[i] != '[') return 0;
		if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') return 3;
		if (i + 7 >= s.Length || s[i + 7] != ']') return 0;
		for (int j = i + 1; j < i + 7; ++j)
			if (!System.Uri.IsHexDigit(s[j])) return 0;
		return 8;
	}
}
