/*
 * Holds one action type's total buff ratio together with its level, which the constructor derives
 * once through SkillActionFunc so the two stay consistent.
 */
using System.Collections.Generic; // List
using UnityEngine;
using static Entity;

public class ActionTypeEffectInfo
{
	//----------------------------
	// 情報
	//----------------------------
	public ActionType				_actionType;
	public float					_totalActionBuff;
	public int						_level;

	//----------------------------
	// コンストラクタ
	//----------------------------
	public ActionTypeEffectInfo( ActionType actionType, float totalActionBuff )
	{
		_actionType 		= actionType;
		_totalActionBuff	= totalActionBuff;
		
		_level = SkillActionFunc.ConvertActionRatioToLevel( totalActionBuff );
	}
}
