/*
 * Keeps the skill state of one card in its deck: a reactivation cooldown, a used flag and the list
 * of multi-turn skills still in effect. CanActive decides whether the card's skill may fire;
 * MakeSkill then builds the skill's actions from the skill table and keeps it if it lasts for more
 * turns. ActivateSkills ticks those kept skills down on each call and returns the ones that play
 * now. ProcessTurn at turn end counts the cooldown down and restarts it when _usedSkill is set;
 * this class never sets that flag to true itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Skill;
public class BattleSkillMgr{
    /// <summary>
    /// Turns left before the skill may fire again; it starts at 0, so the skill is available at
    /// once.
    /// </summary>
    private int                 _remainedTurn;
    private BattleKaizinCard    _ownedKaizinCard;
    private BattleKaizinCardDeck _ownedKaizinCardDeck;
    /// <summary>
    /// Skills that still have turns remaining after creation.
    /// </summary>
    private List<Skill.BattleSkill>  _activateSkillList = new List<Skill.BattleSkill>();

    public BattleSkillMgr(
        BattleKaizinCard ownedKaizinCard,
        BattleKaizinCardDeck ownedKaizinCardDeck
    ){
        _usedSkill  = false;
        _ownedKaizinCard     = ownedKaizinCard;
        _ownedKaizinCardDeck = ownedKaizinCardDeck;
    }

    public bool _usedSkill{ get; set; }

    /********** スキルの初期化,判定 **********/
    public bool CanActive(int skillDbId, int skillLv, InputSkillParam inputParam ){
        // -1 means the card has no skill.
        if( skillDbId == -1 ) {
            return false;
        }
        // A non-zero development flag lets the skill fire regardless of battle type, cooldown and
        // conditions.
        if( (_ownedKaizinCardDeck._battleScene._clientLogic._developData != null) &&
            (_ownedKaizinCardDeck._battleScene._clientLogic._developData.alwayActiveSkill != 0 )
        ){
                return true;
        }
        KaizinSkillDb skillDb =
            KaizinSkillDbMgr.Instance.GetKaizinSkillDb( skillDbId ,skillLv);

        if( !skillDb.IsExistBattleType( inputParam._battleType ) ) {
            return false;
        }
        if( _remainedTurn > 0 ){
            return false;
        }
        // Checked last, so the random draw happens only once the other checks have passed.
        if( !CanActiveCondition( skillDb, inputParam ) ){
            return false;
        }
		return true;
    }

    // アクティブ条件判定
    private bool CanActiveCondition( KaizinSkillDb skillDb, InputSkillParam inputParam ){
        // Every condition must hold; an empty condition list gives true. The loop does not stop at
        // a failure, so later conditions are still evaluated.
        bool ret = true;
        foreach( Skill.CondiData condi in skillDb._condition ){
            bool condFulfilled = false;
            int rightValue = 0;
            Skill.InvokeType invType = (Skill.InvokeType)condi.invokeType;
            switch( invType ){
            case Skill.InvokeType.InvokeProb:
                // A probability condition compares a fresh random number with the table value each
                // time.
                rightValue = ClientCommonFunc.GetRandomInt( 0, 101 );
                break;
            case Skill.InvokeType.AllHp:
                rightValue = inputParam._allyRemainedHpPercent;
                break;
            case Skill.InvokeType.EnemyHp:
                rightValue = inputParam._enemyRemainedHpPercent;
                break;
            case Skill.InvokeType.SlotPattern:
                rightValue = inputParam._slotPattern;
                break;
            }

            // Invoke types not listed above leave the right-hand value at 0.
            int leftValue = condi.value;
            Skill.OpType opType = (Skill.OpType)condi.opType;
            // The comparisons are strict. For example, Lower with value 30 passes for 25 and fails
            // for 30, and an unknown operator always fails.
            if( opType == Skill.OpType.Lower && rightValue < leftValue ){
                condFulfilled = true;
            }else if( opType == Skill.OpType.Equal && rightValue == leftValue ){
                condFulfilled = true;
            }else if( opType == Skill.OpType.Upper && rightValue > leftValue ){
                condFulfilled = true;
            }

            if( !condFulfilled ){
                ret = false;
            }
        }
        return ret;
    }

    // スキル実行
    public Skill.BattleSkill MakeSkill(int skillDbId, int skillLv, ActorType actorType ){

        KaizinSkillDb skillDb =
            KaizinSkillDbMgr.Instance.GetKaizinSkillDb( skillDbId,skillLv );

        // With no actions, null is returned and nothing is added to the active list.
        if ( skillDb._action.Count <= 0 ){
        // 効果リストが空なので、スキルがない==空アクションを貰わないよう
        // Skillを返さない
            return null;
        }

        Skill.BattleSkill skill = new Skill.BattleSkill( skillDb._id, skillDb._durationTurn );
        foreach( Skill.ActData actData in skillDb._action ){
            SkillAction action = MakeAction( skillDb._id, actData, actorType );
            skill._actionList.Add( action );
        }

        skill.PostProcessAfterCreated();

        // Only skills left with turns after PostProcessAfterCreated are kept for ActivateSkills.
        if( skill._remainedTurn > 0 ){
            _activateSkillList.Add( skill );
        }
        return skill;
    }

    // アクティベートされているスキルリストを取得
    public List<Skill.BattleSkill> ActivateSkills( int curKzCardSetIndex ){
        var ret = new List<Skill.BattleSkill>();
        // The loop iterates over a copy because it removes expired skills from _activateSkillList.
        var tempActSkillList = new List<Skill.BattleSkill>( _activateSkillList );

        foreach( var skill in tempActSkillList ){
            // The count drops before the checks. A skill with 2 turns left is returned now with 1
            // and next call with 0, and it is removed on that second call.
            skill.DecTurn();

            skill.RemoveNameCapIdToFirstAction();
            // Skills that do not target only their own card are always returned; self-only skills
            // are returned only when this card's set index matches the current one.
            if(
                ( !skill.IsMySelfSkill()                       ) ||
                ( _ownedKaizinCard._kzCardSetIndex == curKzCardSetIndex )
            ){
                ret.Add( skill );
            }

            if( skill._remainedTurn <= 0 ){
                skill.DoIconDispStepToFirstAction();
                _activateSkillList.Remove( skill );
            }
        }
        return ret;
    }

    private SkillAction MakeAction(
        int skillDbId,
        Skill.ActData actData,
        ActorType actorType
    ){
        Skill.ApplyTarget target = (Skill.ApplyTarget)actData.target;
        Skill.ApplyType applyType = (Skill.ApplyType)actData.applyType;
        
        TargetActorType ourActorType = TargetActorType.InvalidType;

        // Ally and MySelf skills target the acting side; every other target resolves to the
        // opposing side.
        if( (target == Skill.ApplyTarget.Ally ) || (target == Skill.ApplyTarget.MySelf ) ){
            ourActorType = ClientLogicFunc.GetOurTargetActorType( actorType );
        }else{
            ourActorType = ClientLogicFunc.GetOpponentTargetActorType( actorType );
        }

        int actionValue =
            SkillActionFunc.CalcActionValue( _ownedKaizinCard, _ownedKaizinCardDeck, actData );

        return new SkillAction(
            ActionType.KaizinSkill,
            actorType,
            ourActorType,
            skillDbId,
            target,
            applyType,
            actionValue,
            _ownedKaizinCard._battleSlotIndex,
            _ownedKaizinCard._kzCardSetIndex,
            actData.extraValue
        );
    }

    // ターン終了時のスキル処理
    public void ProcessTurn( int skillDbId, int skillLv ){
        // Returns early for a card with no skill.
        if( skillDbId  == -1 ) {
            return;
        }
        KaizinSkillDb skillDb =
            KaizinSkillDbMgr.Instance.GetKaizinSkillDb( skillDbId, skillLv );

        // ターン数の管理は残りターン数を減らすだけです
        if( _remainedTurn > 0 ){
            // Counts the cooldown down. When the skill was used, it then restarts at the table's
            // reactivation turns, e.g. 3, so it is blocked for the following turns at 3, 2 and 1.
            _remainedTurn--;
        }
        if( _usedSkill ){
            _remainedTurn  = skillDb._reActiveTurn;
            _usedSkill = false;
        }
    }
}
