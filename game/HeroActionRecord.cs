/*
 * Plain field containers filled from database data: a shared base holds the action type and IDs,
 * and one subclass per action kind adds its extra fields.
 */
using UnityEngine;

//データDB読み込み専用データ
public class HeroActionRecord
{
    /*============================ データ項目 ==============================*/
    public string actionType;
    public string actionCapId;
    public int aiActionProbDbId;
}
public class AttackHeroActionRecord : HeroActionRecord
{
    public int attackTypeDbId;
}
public class SpecialHeroActionRecord : HeroActionRecord
{
    public float damageMul;
    public int attackTypeDbId;
}
public class RecoveryHeroActionRecord : HeroActionRecord
{
    public float damageMul;
    public float recoveryRatio;
}
