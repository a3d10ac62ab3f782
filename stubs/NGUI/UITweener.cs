// Stands in for NGUI's UITweener and its TweenAlpha, TweenColor, TweenPosition and TweenScale: values moved each frame, then the finish message.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	/// <summary>Runs on real time, not scaled time.</summary>
	public bool ignoreTimeScale = true;
	/// <summary>Gets callWhenFinished when a Once tween ends.</summary>
	[HideInInspector] public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	float mDirection = 1f;
	float mLastRealTime = -1f;

	/// <summary>Enables the tween and runs it towards its end (forward) or its start.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	void OnEnable() { mLastRealTime = -1f; }

	void Update()
	{
		float delta = Time.deltaTime;
		if (ignoreTimeScale)
		{
			float now = Time.realtimeSinceStartup;
			delta = (mLastRealTime < 0f) ? 0f : now - mLastRealTime;
			mLastRealTime = now;
		}
		mFactor += ((duration > 0f) ? delta / duration : 1f) * mDirection;
		bool finished = false;
		if (style == Style.Once)
		{
			finished = (mDirection > 0f) ? mFactor >= 1f : mFactor <= 0f;
		}
		else if (style == Style.Loop)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
			mDirection = -mDirection;
		}
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		if (!finished) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			UICamera.Notify(eventReceiver, callWhenFinished, this);
	}

	/// <summary>Applies the value at factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIWidget mWidget;

	public virtual float alpha
	{
		get { UIWidget w = widget; return (w != null) ? w.alpha : 0f; }
		set { UIWidget w = widget; if (w != null) w.alpha = value; }
	}

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

	public virtual void Awake() { mWidget = GetComponent<UIWidget>(); }

	protected override void OnUpdate(float factor) { alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	/// <summary>The colour of the widget on this object.</summary>
	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return (w != null) ? w.color : Color.black; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor) { color = Color.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }
}
