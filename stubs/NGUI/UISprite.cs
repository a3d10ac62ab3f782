// Stands in for NGUI's UISprite and UISlicedSprite: an atlas and a sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas == value) return; mAtlas = value; material = null; }
	}

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; mChanged = true; } }

	/// <summary>The atlas material unless a custom one was set.</summary>
	public override Material material
	{
		get
		{
			Material mat = base.material;
			return (mat == null && mAtlas != null) ? mAtlas.spriteMaterial : mat;
		}
		set { base.material = value; }
	}

	/// <summary>Scales the sprite to its size in the atlas, in pixels.</summary>
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null;
		Texture tex = mainTexture;
		if (sp != null && (mAtlas.coordinates == UIAtlas.Coordinates.Pixels || tex != null))
		{
			Rect r = (mAtlas.coordinates == UIAtlas.Coordinates.Pixels) ? sp.outer : NGUIMath.ConvertToPixels(sp.outer, tex.width, tex.height, true);
			cachedTransform.localScale = new Vector3(Mathf.RoundToInt(r.width * mAtlas.pixelSize), Mathf.RoundToInt(r.height * mAtlas.pixelSize), 1f);
		}
		base.MakePixelPerfect();
	}
}

public class UISlicedSprite : UISprite
{
}
