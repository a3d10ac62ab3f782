/*
 * Redirects TweenAlpha's alpha reads and writes to a UILabel found on this object or below it.
 */
using UnityEngine;

public class LabelTweenAlpha : TweenAlpha 
{
	public UILabel _label;

	public override float alpha
	{
		get { return _label.alpha; }
		set { _label.alpha = value; }
	}
	
	public override void Awake()
	{
		_label = GetComponentInChildren<UILabel>();	
	}
}
