/*
 * Turns raw hero action records into read-only data objects. The base class maps the action-type
 * string to ActionType and copies the shared caption and AI probability IDs. One subclass per
 * action kind copies its extra fields from the matching record subtype, after the base constructor
 * has handled the shared part.
 */
using UnityEngine;

public class HeroActionDbData
{
    /*============================ コンストラクタ ==============================*/
    public HeroActionDbData( HeroActionRecord record )
    {
        // Only "attack", "special" and "recovery" are mapped. Any other string, including null,
        // matches no case and leaves _heroActionType at ActionType's default value.
        switch ( record.actionType )
        {
            case "attack":
                _heroActionType = ActionType.Attack;
                break;
            case "special":
                _heroActionType = ActionType.Special;
                break;
            case "recovery":
                _heroActionType = ActionType.Recovery;
                break;
        }
        _actionCapId = record.actionCapId;
        _aiActionProbDbId = record.aiActionProbDbId;
    }

    /*============================ プロパティ ==============================*/
    public ActionType _heroActionType { get; private set; }
    public string _actionCapId { get; private set; }
    public int _aiActionProbDbId { get; private set; }
}

/// <summary>
/// Adds only the attack type ID on top of the shared fields.
/// </summary>
public class AttackHeroActionDbData : HeroActionDbData
{
    /*============================ コンストラクタ ==============================*/
    public AttackHeroActionDbData( AttackHeroActionRecord record )
        : base( record )
    {
        _attackTypeDbId = record.attackTypeDbId;
    }

    /*============================ プロパティ ==============================*/
    public int _attackTypeDbId { get; private set; }
}

/// <summary>
/// Carries a damage multiplier together with an attack type ID, both copied unchanged from the
/// record.
/// </summary>
public class SpecialHeroActionDbData : HeroActionDbData
{
    /*============================ コンストラクタ ==============================*/
    public SpecialHeroActionDbData( SpecialHeroActionRecord record )
        : base( record )
    {
        _damageMul = record.damageMul;
        _attackTypeDbId = record.attackTypeDbId;
    }

    /*============================ プロパティ ==============================*/
    public float _damageMul { get; private set; }
    public int _attackTypeDbId { get; private set; }
}

/// <summary>
/// Carries both a damage multiplier and a recovery ratio, copied unchanged from the record.
/// </summary>
public class RecoveryHeroActionDbData : HeroActionDbData
{
    /*============================ コンストラクタ ==============================*/
    public RecoveryHeroActionDbData( RecoveryHeroActionRecord record )
        : base( record )
    {
        _damageMul = record.damageMul;
        _recoveryRatio = record.recoveryRatio;
    }

    /*============================ プロパティ ==============================*/
    public float _damageMul { get; private set; }
    public float _recoveryRatio { get; private set; }
}
