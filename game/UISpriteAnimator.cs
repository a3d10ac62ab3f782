/*
 * Plays a flip-book animation on an NGUI sprite. It collects the atlas sprites whose names start
 * with a prefix, or all of them when the prefix is empty, sorts them by name, and cycles the
 * sprite's name through that list at a set frame rate. The list is built at Start and rebuilt when
 * namePrefix changes. Frames only advance while the application is playing, although the component
 * also runs in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite)), ExecuteInEditMode, AddComponentMenu("NGUI/UI/Sprite Animator")]
public class UISpriteAnimator : MonoBehaviour
{
    private List<UIAtlas.Sprite> m_atlasSprites = new List<UIAtlas.Sprite>();
    private float m_delta;
    [SerializeField]
    private float m_FPS = 30f;
    [SerializeField]
    private string m_prefix = string.Empty;
    private int m_spriteIndex;
    private UISprite m_sprite;
    /// <summary>
    /// Puts nulls first, then orders by string.Compare on names, so frames play in name order.
    /// </summary>
    private Comparison<UIAtlas.Sprite> SpriteNameComparison = ((lhs, rhs) => (lhs == null) ? ((rhs == null) ? 0 : -1) : ((rhs == null) ? 1 : string.Compare(lhs.name, rhs.name)));

    private void InternalUpdate(float deltaTime)
    {
        if (this.m_sprite == null)
        {
            this.m_sprite = base.GetComponent<UISprite>();
        }
        // With zero or one matching sprite there is nothing to cycle, so no time accumulates.
        if (this.m_atlasSprites.Count > 1)
        {
            this.m_delta += deltaTime;
            // This is the seconds per frame. A zero or negative FPS gives 0, so any positive
            // elapsed time advances one frame per update with nothing carried over.
            float num = (this.m_FPS <= 0f) ? 0f : (1f / this.m_FPS);
            if (num < this.m_delta)
            {
                // Subtracting one period carries the leftover time forward. At 30 FPS (0.0333 s)
                // with 0.05 s accumulated, 0.0167 s remains. Only one frame advances per update,
                // even when several periods have passed.
                this.m_delta = (num > 0f) ? (this.m_delta - num) : 0f;
                if (++this.m_spriteIndex >= this.m_atlasSprites.Count)
                {
                    this.m_spriteIndex = 0;
                }
                this.m_sprite.spriteName = this.m_atlasSprites[this.m_spriteIndex].name;
            }
        }
    }

    private void RebuildSpriteList()
    {
        if (this.m_sprite == null)
        {
            this.m_sprite = base.GetComponent<UISprite>();
        }
        this.m_atlasSprites.Clear();
        if ((this.m_sprite != null) && (this.m_sprite.atlas != null))
        {
            List<UIAtlas.Sprite> spriteList = this.m_sprite.atlas.spriteList;
            int num = 0;
            int count = spriteList.Count;
            while (num < count)
            {
                UIAtlas.Sprite item = spriteList[num];
                if (string.IsNullOrEmpty(this.m_prefix) || item.name.StartsWith(this.m_prefix))
                {
                    this.m_atlasSprites.Add(item);
                }
                num++;
            }
            this.m_atlasSprites.Sort(this.SpriteNameComparison);
        }
    }

    private void Start()
    {
        this.RebuildSpriteList();
    }

    private void Update()
    {
        if (Application.isPlaying)
        {
            this.InternalUpdate(Time.deltaTime);
        }
    }

    public float framesPerSecond
    {
        get
        {
            return this.m_FPS;
        }
        set
        {
            // Takes effect on the next update and needs no list rebuild.
            this.m_FPS = value;
        }
    }

    public string namePrefix
    {
        get
        {
            return this.m_prefix;
        }
        set
        {
            // The list is rebuilt only on an actual change. m_spriteIndex is not reset, but if it
            // is past the new count it wraps to 0 on the next advance.
            if (this.m_prefix != value)
            {
                this.m_prefix = value;
                this.RebuildSpriteList();
            }
        }
    }
}
