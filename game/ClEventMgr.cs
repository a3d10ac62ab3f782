/*
 * Serves as a static hub of client-side event slots: other code assigns a handler to a slot, and
 * callers fire it through the matching Send method. The slots are plain static fields, so a
 * handler stays in place until it is overwritten, and firing an empty slot does nothing. The
 * nested EventArgs classes carry the payloads for the reward, coin, damage and raid drop events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClEventMgr
{
	public static EventHandlerWithArgs HandleCalcMaximumModeAcquiredItemDataEvent;
	public static EventHandlerWithArgs HandleApplyBattleRewardDataEvent;

	public static EventHandlerWithArgs HandleBattleLoseEvent;

	// Flashゲーム（コイン増やす）で使う
	public static EventHandlerWithArgs HandleAccumulateCoinEvent;
	public static EventHandlerWithArgs HandleAcquireAllCoinAndCardEvent;

	// ハンマーで使う
	public static EventHandlerWithArgs HandleAccumulateDamageEvent;

	// レイドボスで使う
	public static EventHandlerWithArgs HandleAddDropItemInRaidEvent;

	public ClEventMgr()
	{
	}

	/// <summary>
	/// クライアントが受け取るイベントを設定
	/// </summary>
	/// <param name="target"></param>
	/// <param name="source"></param>
	public static void SetEventHandler(ref EventHandlerWithArgs target, EventHandlerWithArgs source)
	{
		if ( source != null )
		{
			target = source;
		}
	}

	/// <summary>
	/// クライアント側のイベントを呼ぶ
	/// </summary>
	/// <param name="eventHandler"></param>
	/// <param name="eventArgs"></param>
	public static void CallEventHandler(EventHandlerWithArgs eventHandler, EventArgs eventArgs)
	{
		if ( eventHandler != null )
		{
			eventHandler.Invoke(eventArgs);
		}
	}

	/// <summary>
	/// The first three Send methods check the field inline, with the same effect as
	/// CallEventHandler, and eventArgs defaults to null, so handlers must allow for a null
	/// argument.
	/// </summary>
	public static void SendCalcMaximumModeAcquiredItemDataEvent(EventArgs eventArgs = null)
	{
		if ( HandleCalcMaximumModeAcquiredItemDataEvent != null )
		{
			HandleCalcMaximumModeAcquiredItemDataEvent(eventArgs);
		}
	}

	public static void SendApplyBattleRewardDataEvent(EventArgs eventArgs = null)
	{
		if ( HandleApplyBattleRewardDataEvent != null )
		{
			HandleApplyBattleRewardDataEvent(eventArgs);
		}
	}

	public static void SendBattleLoseEvent(EventArgs eventArgs = null)
	{
		if ( HandleBattleLoseEvent != null )
		{
			HandleBattleLoseEvent(eventArgs);
		}
	}

	// Flashゲーム（コイン増やす）で使う
	public static void SendAccumulateCoinEvent(EventArgs eventArgs)
	{
		CallEventHandler(HandleAccumulateCoinEvent, eventArgs);
	}

	public static void SendAcquireAllCoinAndCardEvent(EventArgs eventArgs = null)
	{
		CallEventHandler(HandleAcquireAllCoinAndCardEvent, eventArgs);
	}

	// ハンマーで使う
	public static void SendAccumulateDamageEvent(EventArgs eventArgs)
	{
		CallEventHandler(HandleAccumulateDamageEvent, eventArgs);
	}

	// レイドボスで使う
	public static void SendAddDropItemInRaidEvent(EventArgs eventArgs)
	{
		CallEventHandler(HandleAddDropItemInRaidEvent, eventArgs);
	}

	public class ApplyBattleRewardDataEventArgs : EventArgs
	{
		public BattleRewardData _battleRewardData;

		public ApplyBattleRewardDataEventArgs(BattleRewardData battleRewardData)
		{
			_battleRewardData = battleRewardData;
		}
	}

	public class AccumulateCoinEventArgs : EventArgs
	{
		public AccumulateCoinEventArgs(int accCoinLv)
		{
			_accCoinLv = accCoinLv;
		}

		public int _accCoinLv { get; private set; }
	}

	public class AccumulateDamageEventArgs : EventArgs
	{
		public AccumulateDamageEventArgs(int damage)
		{
			_damage = damage;
		}

		public int _damage { get; private set; }
	}

	public class AddDropItemInRaidEventArgs : EventArgs
	{
		public AddDropItemInRaidEventArgs(List<DropItemCountData> dropItemCountDataList)
		{
			// The list is copied into a new one, so later changes to the caller's list do not
			// alter the payload. A null list throws ArgumentNullException.
			_dropItemCountDataList = new List<DropItemCountData>(dropItemCountDataList);
		}

		public List<DropItemCountData> _dropItemCountDataList;
	}
}
