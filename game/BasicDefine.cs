/// <summary>
/// Options for automatic card handling.
/// </summary>
public enum UserConvenienceMode
{
    AutoEnhance,                // 自動強化
    AutoSell,                   // 自動売却
    AutoBreakDown,              // 自動分解
}

/// <summary>
/// InvalidType is the default value, so a format that was never set reads as invalid.
/// </summary>
public enum ValueFormat
{
    InvalidType,

    Ratio,              // 割合
    FixedValue,         // 固定値
}
