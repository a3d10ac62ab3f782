/*
 * At Start, swaps a UITexture's material or a UISprite's atlas and sprite using resource slot
 * m_resourceSlotIndex of the nearest ancestor SfxContainer; −1 means no swap. In play mode it also
 * calls MarkAsChangedLite on its widget every frame.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class SfxNode : MonoBehaviour
{
	public int m_resourceSlotIndex = -1;

	void Awake()
	{
	}

	/// <summary>
	/// Finds the owner container node.
	/// </summary>
	/// <returns>The owner container.</returns>
	public SfxContainer GetOwnerContainer()
	{
		// Search starts at the parent, so a container on this object itself is not used.
		Transform parentTr = transform.parent;
		while (parentTr)
		{
			SfxContainer cont = parentTr.GetComponent<SfxContainer>();
			if (cont)
			{
				return cont;
			}
			
			parentTr = parentTr.parent;
		}

		return null;
	}

	/// <summary>
	/// Tries to replace a resource reference.
	/// </summary>
	public void TryReplaceResource()
	{
		if (m_resourceSlotIndex == -1) { return; }

		SfxContainer cont = GetOwnerContainer();
		if (cont == null) { return; }

		// A UITexture takes priority; the sprite branch runs only when none is present.
		UITexture uiTex = GetComponent<UITexture>();
		if (uiTex)
		{
			UnityEngine.Object obj = cont.GetResourceSlot(m_resourceSlotIndex).obj;
			if (!obj) { return; }
			
			Material srcMaterial = obj as Material;
			if (srcMaterial)
			{
				uiTex.material = srcMaterial;
				return;
			}

			UITexture srcUiTex = obj as UITexture;
			if (srcUiTex)
			{
				uiTex.material = srcUiTex.material;
				return;
			}
			
			// An SfxNullObject in the slot clears the material; other types leave it unchanged.
			SfxNullObject nullObj = obj as SfxNullObject;
			if (nullObj)
			{
				uiTex.material = null;
				return;
			}

			return;
		}

		UISprite uiSpr = GetComponent<UISprite>();
		if (uiSpr)
		{
			SfxResourceSlot slot = cont.GetResourceSlot(m_resourceSlotIndex);

			if (!slot.obj) { return; }
			
			UISprite srcSpriteObj = slot.obj as UISprite;
			if (srcSpriteObj)
			{
				uiSpr.atlas = srcSpriteObj.atlas;
				uiSpr.spriteName = srcSpriteObj.spriteName;
			}
			else
			{
				// A slot holding a GameObject supplies its UIAtlas component, otherwise the slot
				// object must be an atlas; the sprite name then comes from the slot.
				UIAtlas srcAtlas = null;
				GameObject po = slot.obj as GameObject;
				if (po)
				{
					srcAtlas = po.GetComponent<UIAtlas>();
				}
				else
				{
					srcAtlas = slot.obj as UIAtlas;
				}
				if (!srcAtlas) { return; }
				
				uiSpr.atlas = srcAtlas;
				uiSpr.spriteName = slot.spriteName;
			}
			
			return;
		}
	}

	void Start()
	{
		TryReplaceResource();
	}

	void OnDestroy()
	{
	}

	void Update()
	{
		if (Application.isPlaying)
		{
			UIWidget wid = gameObject.GetComponent<UIWidget>();
			if (wid)
			{
				{
					wid.MarkAsChangedLite();
				}
			}
		}
	}
}
