using UnityEngine;

public enum AniType
{
	Normal,
	BattlePrepare,
	RaidHeroIntro
}

/// <summary>
/// Base of every battle effect: Start keeps the end callback and marks the effect active, End
/// clears the flag and calls the callback.
/// </summary>
public abstract class Ani
{
	public AniType _aniType { get; protected set; }
	
	protected CallbackType _endCb;
	protected bool _isActive;
	protected SfxEventTypeChecker _sfxEventChecker = new SfxEventTypeChecker ();
	
	public Ani(AniType aniType = AniType.Normal)
	{
		_aniType = aniType;
	}
	
	public virtual void Start(CallbackType endCb)
	{
		_endCb = endCb;
		_isActive = true;
	}
	
	public abstract void Stop();
	
	protected virtual void End()
	{
		_isActive = false;
		// Calls the stored callback with no null check, so End must only run after Start.
		_endCb();
	}
	
	public virtual void Update()
	{
	}
	
	// SFXイベントを通知するデリゲート
	protected virtual void SfxEventCb(SfxContainer cont, SfxEventType eventType, string slotName)
	{
		// Events are handled only while the effect is active, whether or not sound effects are on
		// in setup data.
		if(_isActive)
		{
			HandleSfxEvent(cont, eventType, slotName);
		}
	}
	
	// SFXイベントの処理の入口
	protected abstract void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName);
}
