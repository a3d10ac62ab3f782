// Stands in for NGUI's TypewriterEffect: reveals the label's text a few characters per second, then removes itself.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	UILabel mLabel;
	string mText;
	string mShown;
	int mOffset;
	float mTime;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			if (mLabel == null) { Destroy(this); return; }
			mText = mLabel.text ?? "";
		}
		else if (mLabel.text != mShown)
		{
			// Someone else wrote the label (a skip or a new text): stop here.
			Destroy(this);
			return;
		}
		mTime += Time.deltaTime;
		float delay = 1f / Mathf.Max(1, charsPerSecond);
		for (; mTime >= delay && mOffset < mText.Length; mTime -= delay)
		{
			int tag;
			while (mOffset < mText.Length && (tag = UILabel.TagLength(mText, mOffset)) > 0) mOffset += tag;
			if (mOffset < mText.Length) ++mOffset;
		}
		mShown = mText.Substring(0, mOffset);
		mLabel.text = mShown;
		if (mOffset >= mText.Length) Destroy(this);
	}
}
