namespace Skill
{
    /// <summary>
    /// Marks whether an icon shows a positive or a negative effect.
    /// </summary>
    public enum BuffType
    {
        Buff,
        Debuff,
    }

    /// <summary>
    /// DispOff is the zero value, so icons start out hidden.
    /// </summary>
    public enum IconDispType
    {
        /// <summary>
        /// 非表示
        /// </summary>
        DispOff,
        
        /// <summary>
        /// 表示
        /// </summary>
        DispOn,
    }

    /// <summary>
    /// None is the zero value, meaning no icon is shown yet.
    /// </summary>
    public enum IconDispStep
    {
        /// <summary>
        /// なし
        /// </summary>
        None,
        
        /// <summary>
        /// アイコン表示状態
        /// </summary>
        DispIcon,
    }
}
