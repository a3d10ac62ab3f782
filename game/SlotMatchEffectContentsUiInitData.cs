/*
 * Wraps one ActionTypeEffectInfo so it can be passed through the IUiInitData-based Init of a slot
 * match effect contents row.
 */
using UnityEngine;

public class SlotMatchEffectContentsUiInitData : IUiInitData
{
	//--------------------------
    // 初期化データの格納変数
    //--------------------------
	public ActionTypeEffectInfo	_actionTypeEffectInfo;
	
    //--------------------------
    // コンストラクタ
    //--------------------------
	public SlotMatchEffectContentsUiInitData( ActionTypeEffectInfo actionTypeEffectInfo )
	{
		_actionTypeEffectInfo = actionTypeEffectInfo;
	}
}
