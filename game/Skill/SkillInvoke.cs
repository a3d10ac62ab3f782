namespace Skill
{
    /// <summary>
    /// Chooses the condition that triggers a skill. The HP-based kinds are presumably paired with
    /// OpType to compare against a threshold.
    /// </summary>
    public enum InvokeType
    {
        /// <summary>
        /// 確率発動
        /// </summary>
        InvokeProb,

        /// <summary>
        /// 全員，HP指定
        /// </summary>
        AllHp,

        /// <summary>
        /// 敵，HP指定
        /// </summary>
        EnemyHp,

        /// <summary>
        /// パターン発動
        /// </summary>
        SlotPattern,
    }

    /// <summary>
    /// Chooses whose stats the skill changes.
    /// </summary>
    public enum ApplyTarget
    {
        /// <summary>
        /// 自分自身
        /// </summary>
        MySelf,

        /// <summary>
        /// 相手
        /// </summary>
        Enemy,

        /// <summary>
        /// 味方
        /// </summary>
        Ally,
    }

    /// <summary>
    /// Chooses which stat group the effect applies to.
    /// </summary>
    public enum ApplyGroupType
    {
        /// <summary>
        /// ATK指定タイプ
        /// </summary>
        Atk,

        /// <summary>
        /// HP指定タイプ
        /// </summary>
        Hp,

        /// <summary>
        /// グループ補正倍率
        /// </summary>
        BuffRatio,
    }

    /// <summary>
    /// Members are positional with no explicit values, so any data that stores them as integers
    /// depends on this order; add new types only at the end.
    /// </summary>
    public enum ApplyType
    {
        /// <summary>
        /// ATK増加(割合)
        /// </summary>
        IncAtkPercent,

        /// <summary>
        /// ATK増加(固定値)
        /// </summary>
        IncAtkFixed,

        /// <summary>
        /// ATK増加(HPの割合)
        /// </summary>
        IncAtkFromHpPercent,

        /// <summary>
        /// ATK増加(デッキの現在HPの割合)
        /// </summary>
        IncAtkFromDeckCurHpPercent,

        /// <summary>
        /// HP増加(固定値)
        /// </summary>
        IncHpFixed,

        /// <summary>
        /// HP増加(ATKの割合)
        /// </summary>
        IncHpFromAtkPercent,

        /// <summary>
        /// HP増加(HPの割合)
        /// </summary>
        IncHpFromHpPercent,

        /// <summary>
        /// HP増加(デッキのHPの割合)
        /// </summary>
        IncHpFromDeckHpPercent,

        /// <summary>
        /// ATK増加(同属性の数に応じた倍率)
        /// </summary>
        IncAtkPercentByKzTypeCnt,

        /// <summary>
        /// HP増加(同属性の数に応じた倍率)
        /// </summary>
        IncHpPercentByKzTypeCnt,

        /// <summary>
        /// ATK増加(発動済アクションの数に応じた倍率)
        /// </summary>
        IncAtkPercentByBuffAction,

        /// <summary>
        /// HP増加(発動済アクションの数に応じた倍率)
        /// </summary>
        IncHpPercentByBuffAction,

        /// <summary>
        /// 補正倍率
        /// </summary>
        IncBuffRatioFixed,
    }

    /// <summary>
    /// Comparison used by HP-based triggers, where Lower means below the threshold and Upper means
    /// above it.
    /// </summary>
    public enum OpType
    {
        /// <summary>
        /// 低い
        /// </summary>
        Lower,

        /// <summary>
        /// 等しい
        /// </summary>
        Equal,

        /// <summary>
        /// 高い
        /// </summary>
        Upper,
    }
}
