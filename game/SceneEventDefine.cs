/// <summary>
/// Fixed tutorial numbers: the coins each of the four missions needs (10, 12, 13, 12) and its
/// conquest value, which is 10 for all four.
/// </summary>
public class SceneEventDefine
{
    #region Tiutorial
    public const int TUTORIAL_MISSION_1_REQ_COIN = 10;
    public const int TUTORIAL_MISSION_2_REQ_COIN = 12;
    public const int TUTORIAL_MISSION_3_REQ_COIN = 13;
    public const int TUTORIAL_MISSION_4_REQ_COIN = 12;

    public const int TUTORIAL_MISSION_1_CONQUEST_VALUE = 10;
    public const int TUTORIAL_MISSION_2_CONQUEST_VALUE = 10;
    public const int TUTORIAL_MISSION_3_CONQUEST_VALUE = 10;
    public const int TUTORIAL_MISSION_4_CONQUEST_VALUE = 10;
    #endregion
}
