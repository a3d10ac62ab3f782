/// <summary>
/// Server environment options, plus a static holder for one shared settings controller.
/// </summary>
public enum ServerType
{
	Dev,
	Qa,
	Live,
}

/// <summary>
/// ネットワーク用定数クラス。
/// </summary>
public static class NetworkConst
{
	public static NetworkSettingCtrl _setting;
}
