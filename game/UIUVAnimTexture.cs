/*
 * Draws a single quad whose texture coordinates are m_uvRect shifted by an offset. Each update
 * grows that offset by uvSpeed times the elapsed time, which scrolls the texture. The offset is
 * kept in m_uvPos, and OnFill adds it to the rect edges when building the geometry.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/UVAnimTexture"), ExecuteInEditMode]
public class UIUVAnimTexture : UITexture
{
    [SerializeField]
    private Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);
    [SerializeField]
    private Vector2 m_uvSpeed = new Vector2(0f, 0f);
    private Vector2 m_uvPos = new Vector2(0f, 0f);

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        // The vertices are the top-right, bottom-right, bottom-left and top-left corners of a unit
        // quad hanging below the origin. The uvs and colors below follow the same corner order.
        verts.Add(new Vector3(1f, 0f, 0f));
        verts.Add(new Vector3(1f, -1f, 0f));
        verts.Add(new Vector3(0f, -1f, 0f));
        verts.Add(new Vector3(0f, 0f, 0f));
        // The offset shifts both edges equally, so the sampled region keeps the rect's size and
        // only moves.
        float xMin = this.m_uvRect.xMin + this.m_uvPos.x;
        float xMax = this.m_uvRect.xMax + this.m_uvPos.x;
        float yMin = this.m_uvRect.yMin + this.m_uvPos.y;
        float yMax = this.m_uvRect.yMax + this.m_uvPos.y;
        uvs.Add(new Vector2(xMax, yMax));
        uvs.Add(new Vector2(xMax, yMin));
        uvs.Add(new Vector2(xMin, yMin));
        uvs.Add(new Vector2(xMin, yMax));
        cols.Add(this.color);
        cols.Add(this.color);
        cols.Add(this.color);
        cols.Add(this.color);
    }

    public override void Update()
    {
        base.Update();
        if (this.m_uvSpeed != Vector2.zero)
        {
            // The offset grows without any wrapping. For example, a speed of (0.5, 0) over 2 s
            // shifts u by 1.
            this.m_uvPos.x += Time.deltaTime * this.m_uvSpeed.x;
            this.m_uvPos.y += Time.deltaTime * this.m_uvSpeed.y;
        }
    }

    public Rect UvRect
    {
        get
        {
            return this.m_uvRect;
        }
        set
        {
            this.m_uvRect = value;
        }
    }

    public Vector2 uvSpeed
    {
        get
        {
            return this.m_uvSpeed;
        }
        set
        {
            this.m_uvSpeed = value;
        }
    }
}
