// Stands in for NGUI's UIWidget: the state a widget keeps (colour, depth, pivot, material, panel); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth = 0;
	[SerializeField] Material mMat;
	protected bool mChanged = true;
	Transform mTrans;
	UIPanel mPanel;

	public Color color { get { return mColor; } set { mColor = value; mChanged = true; } }

	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }

	public int depth { get { return mDepth; } set { mDepth = value; mChanged = true; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; mChanged = true; } }

	public virtual Material material { get { return mMat; } set { mMat = value; mChanged = true; } }

	public virtual Texture mainTexture { get { Material mat = material; return (mat != null) ? mat.mainTexture : null; } }

	/// <summary>Size in units of the transform's scale.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>x: 0 left, -0.5 centre, -1 right; y: 0 top, 0.5 middle, 1 bottom.</summary>
	public virtual Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * -0.5f, (p / 3) * 0.5f);
		}
	}

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public UIPanel panel { get { return mPanel; } set { mPanel = value; } }

	public void MarkAsChangedLite() { mChanged = true; }

	/// <summary>Draws with the given material (a custom copy, or the original when custom is false).</summary>
	public void ChangeToCustomMaterial(Material mat, bool custom) { material = mat; }

	/// <summary>Snaps the position to whole pixels.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}

	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

	protected virtual void Awake() { }

	void OnEnable() { Enable(); }

	void OnDisable() { Disable(); }

	void Start() { OnStart(); }

	protected virtual void OnStart() { }

	protected virtual void Enable() { mChanged = true; FindPanel(); }

	protected void Disable()
	{
		if (mPanel != null) { mPanel.RemoveWidget(this); mPanel = null; }
	}

	public virtual void Update() { if (mPanel == null) FindPanel(); }

	void FindPanel()
	{
		for (Transform t = cachedTransform; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null) { mPanel = p; p.AddWidget(this); return; }
		}
	}
}
