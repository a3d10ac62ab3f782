/*
 * Puts a texture into an NGUI UITexture by giving it a fresh material with the "Unlit/Transparent
 * Colored" shader and then resizing the widget to the texture. Path overloads load a Texture2D
 * through RbResources and forward it to the Texture2D overload.
 */
using UnityEngine;
using System;

/// <summary>
/// Output holder: when passed in, it receives the loaded texture's width and height.
/// </summary>
public class TextureInfo
{
	public int width;
	public int height;
}

public static class SpriteLoader{

	public static void LoadSprite(UITexture ut ,string spPath, TextureInfo textureInfo = null)
	{
		LoadSprite(ut,spPath, Color.white, textureInfo);
	}

	public static void LoadSprite(UITexture ut, Texture2D img, Color color, TextureInfo textureInfo = null){

		// A null texture changes nothing, and textureInfo is not filled.
		if (img != null) {

			if (textureInfo != null) {
				textureInfo.width = img.width;
				textureInfo.height = img.height;
			}

			if (ut.material != null && ut.material.mainTexture != null) {

				// A texture with the same name as the current one returns early, after textureInfo
				// is filled but before the new colour is applied.
				if(ut.material.mainTexture.name == img.name){
					return;
				}

				ut.material.mainTexture = null;
				UnityEngine.Object.Destroy (ut.material.mainTexture);
			}
	
			ut.material = new Material (Shader.Find ("Unlit/Transparent Colored"));
			ut.material.mainTexture = img;
		
			ut.MakePositionPerfect ();
			ut.color = color;
		}
	}

	public static void LoadSprite(UITexture ut ,string spPath, Color color, TextureInfo textureInfo = null) {
        Texture2D img = RbResources.Instance.Load (spPath, typeof (Texture2D)) as Texture2D ;

		LoadSprite(ut, img, color, textureInfo);
	}
	
	public static Material CreateMaterialWithImage(string imagePath){
        Texture2D iconTexture2d = RbResources.Instance.Load(imagePath, typeof(Texture2D)) as Texture2D;
		return new Material(Shader.Find ("Unlit/Transparent Colored")){mainTexture = iconTexture2d};
	}
}
