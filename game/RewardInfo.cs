/// <summary>
/// One reward as type, id and count, e.g. a reward given to a player who joined by invite code.
/// </summary>
public class RewardInfo
{
    public int _type;
    public int _id;
    public int _cnt;

    public RewardInfo(int type, int id, int cnt)
    {
        _type = type;
        _id = id;
        _cnt = cnt;
    }
}
