/// <summary>
/// Counts spins across play: Init restores the total from save data when some is given, each
/// IncreaseAccSpinCount adds one, and Reset zeroes it.
/// </summary>
public class SpinCountMgr
{
    private int _accSpinCount = 0;

    public SpinCountMgr(){}

    public void Init(InGameSaveData inGameSaveData)
    {
        if(inGameSaveData != null){
            _accSpinCount = inGameSaveData._accSpinCount;
        }
    }

    public int GetAccSpinCount()
    {
        return _accSpinCount;
    }

    public void IncreaseAccSpinCount()
    {
        _accSpinCount ++;
    }

    public void Reset()
    {
        _accSpinCount = 0;
    }
}
