/*
 * Fills one row of the combo-effect popup from a single ActionTypeEffectInfo. Init stores the
 * info, and UpdateUi then reads its action type, level and total buff to set the icon, the name,
 * the level, the total, the rank and two effect labels. The stored level drives both the rank text
 * and the two effect lookups, while the action type chooses which slot patterns those lookups use.
 * Init has to run before UpdateUi, which is the order the popup controller uses for each row.
 */
using UnityEngine;

/// <summary>
/// One row of the combo-effect popup, for a single action type.
/// </summary>
public class SlotMatchEffectContentsUiCtrl : UiCtrl
{
	//---------------------------------
	// 変数
	//---------------------------------
	// このクラスでのみ使われています
    SlotMatchEffectContentsUiInitData _uiData;

	// コンポーネント
	public UISprite	_SlotIconSp;
	public UILabel	_ActionBuffNameLb;
	public UILabel	_ActionBuffLvLb;
	/// <summary>
	/// Shows the total buff as a percent string inside the total_action_buff caption, next to the
	/// integer level in the label above.
	/// </summary>
	public UILabel	_TotalActionBuffLb;
	public UILabel	_SlotMatchRankLb;
	public UILabel	_MainActionTypeEffectLb;
	public UILabel	_SubActionTypeEffectLb;
	
	//---------------------------------
	// メソッド
	//---------------------------------
	// 初期化処理
    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );
        
        // Init must get a SlotMatchEffectContentsUiInitData before UpdateUi; any other type leaves
        // _uiData null.
        _uiData = initData as SlotMatchEffectContentsUiInitData;
    }
	
	//-------------------------
	// UIの描画
	//-------------------------
	
	public void UpdateUi( )
	{
		// SlotIconSp
		_SlotIconSp.spriteName = SkillActionFunc.GetSlotIconSpName( _uiData._actionTypeEffectInfo._actionType );	
		
		// ActionBuffNameLb
		_ActionBuffNameLb.text = SkillActionFunc.GetActionBuffName( _uiData._actionTypeEffectInfo._actionType );	
		
		// ActionBuffLvLb
		_ActionBuffLvLb.text = CapDbMgr.GetCap("lv_num",_uiData._actionTypeEffectInfo._level ) ;
		
		// TotalActionBuffLb
		string actionBuffRatio = SkillActionFunc.GetPercentStr( _uiData._actionTypeEffectInfo._totalActionBuff );
		// The raw float is passed through GetPercentStr before it becomes a caption argument, so
		// the label shows a formatted percentage rather than the ratio itself.
		_TotalActionBuffLb.text = CapDbMgr.GetCap("total_action_buff",actionBuffRatio ) ;
		
		// SlotMatchRankLb
		string slotMatchRank = SlotMatchRatioRankDbMgr.Instance.GetSlotMatchRankStrWithLevel( _uiData._actionTypeEffectInfo._level );
		// The rank comes from the stored level, not from the total buff, so it always agrees with
		// the level label even if _totalActionBuff was changed after construction.
		_SlotMatchRankLb.text = CapDbMgr.GetCap("lv_to_rank_comment",slotMatchRank );
		
		// タクティクスマッチパターンによってCapIdが変わるのための変数
		string mainCapStr = string.Empty;
		string subCapStr  = string.Empty;
		// -1 means no pattern has been chosen yet, and the switch replaces it only for the five
		// listed action types.
		int mainTmPatternId = -1;
		int subTmPatternId  = -1;
		// Each action type maps to a three-match (main) pattern and a two-match (sub) pattern plus
		// their caption keys.
		switch( _uiData._actionTypeEffectInfo._actionType )
		{
			// In each case the main line gets the Three pattern and the sub line gets the Two
			// pattern of the same kind; here ThreeSpecialAttack is paired with TwoSpecialAttack.
			case ActionType.Special:
			{			
				mainCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_4" );
				mainTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.ThreeSpecialAttack );
				subCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_3" );
				subTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.TwoSpecialAttack );
			}
			break;
			
			case ActionType.Search:
			{
				mainCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_6" );
				mainTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.ThreeSearch );
				subCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_5" );
				subTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.TwoSearch );
			}
			break;
			
			// Recovery is paired with the Sleep patterns rather than with patterns that share its
			// name.
			case ActionType.Recovery: // おやすみ
			{
				mainCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_10" );
				mainTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.ThreeSleep );
				subCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_9" );
				subTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.TwoSleep );
			}
			break;
			
			// Counter is paired with the Provoke patterns.
			case ActionType.Counter: // 挑発
			{
				mainCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_8" );
				mainTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.ThreeProvoke );
				subCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_7" );
				subTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.TwoProvoke );
			}
			break;
			
			// Alliance is paired with the NormalAttack patterns.
			case ActionType.Alliance:
			{
				mainCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_2" );
				mainTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.ThreeNormalAttack );
				subCapStr			= CapDbMgr.GetCap( "tm_slot_pattern_name_1" );
				subTmPatternId		= TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( TacticsMachSlotPattern.TwoNormalAttack );
			}
			break;
			
			// Action types not listed keep pattern id -1 and empty captions, and the effect
			// lookups below are still run with -1.
			default:			
			break;
		}
		
		// MainActionTypeEffectLb
		float mainEffectRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel( mainTmPatternId, _uiData._actionTypeEffectInfo._level );	
		// The effect ratio is looked up by pattern id and level, converted to a percent string,
		// and then placed together with the pattern caption into the shared
		// action_buff_effect_comment format.
		_MainActionTypeEffectLb.text = CapDbMgr.GetCap("action_buff_effect_comment", mainCapStr, SkillActionFunc.GetPercentStr( mainEffectRatio ) ) ;
		
		// SubActionTypeEffectLb
		float subEffectRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel( subTmPatternId, _uiData._actionTypeEffectInfo._level );
		// This is the same lookup as the main line; only the pattern id and the caption differ,
		// and the level is the same.
		_SubActionTypeEffectLb.text = CapDbMgr.GetCap("action_buff_effect_comment", subCapStr, SkillActionFunc.GetPercentStr( subEffectRatio ) ) ;
	}
}
