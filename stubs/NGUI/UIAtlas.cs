// Stands in for NGUI's UIAtlas and UIFont: an atlas is a material and a list of named sprite rectangles.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
	}

	public enum Coordinates { Pixels, TexCoords }

	[SerializeField] Material mMaterial;
	[SerializeField] List<Sprite> mSprites = new List<Sprite>();
	[SerializeField] Coordinates mCoordinates = Coordinates.Pixels;
	[SerializeField] float mPixelSize = 1f;

	public List<Sprite> spriteList { get { return mSprites; } }

	public Material spriteMaterial { get { return mMaterial ?? (mMaterial = new Material((Shader)null)); } }

	public Texture texture { get { return (mMaterial != null) ? mMaterial.mainTexture : null; } }

	public Coordinates coordinates { get { return mCoordinates; } }

	public float pixelSize { get { return mPixelSize; } }

	/// <summary>The sprite with this name, or null.</summary>
	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in mSprites)
			if (s != null && s.name == name) return s;
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (Sprite s in mSprites)
			if (s != null) list.Add(s.name);
		return list;
	}
}

public class UIFont : MonoBehaviour
{
}
