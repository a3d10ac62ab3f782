/*
 * Keeps only the latest effect event type for each key, and tests whether no key is still at Start
 * or Hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SfxEventChecker
{
	Dictionary<long, SfxEventType> _sfxEventTypeDic = new Dictionary<long, SfxEventType>();
	
	public void UpdateSfxEventType(long kaizinCardNo, SfxEventType sfxEventType)
	{
		if(_sfxEventTypeDic.ContainsKey(kaizinCardNo))
		{
			_sfxEventTypeDic[kaizinCardNo] = sfxEventType;
		}
		else
		{
			_sfxEventTypeDic.Add(kaizinCardNo, sfxEventType);
		}
	}
	
	public bool IsAllStartNextSfxEventType()
	{
		bool isAllStartNextSfxEventType = true;
		
		foreach(KeyValuePair<long, SfxEventType> kvp in _sfxEventTypeDic)
		{
			// Any other latest type counts as done, and an empty map returns true.
			if(kvp.Value == SfxEventType.Start || kvp.Value == SfxEventType.Hit)
			{
				isAllStartNextSfxEventType = false;
				break;
			}
		}
		
		return isAllStartNextSfxEventType;
	}
	
	// 重複しないアニメーションのイベントをクリアする。
	public void Reset()
	{
		_sfxEventTypeDic.Clear();
	}
}
