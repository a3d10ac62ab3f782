/// <summary>
/// Tracks a slot mode state: Start sets NewNormal, and End or Reset return it to InvalidType.
/// HandleCmSlotPattern acts only from InvalidType or Maximum. From InvalidType, a two- or
/// three-burst, steal or search pattern enters Maximum at level 1 when a random float is at most
/// MaximumModeProb times 100; a setting of 0.05 gives a threshold of 5. From Maximum, NoMatchSlot
/// drops to Normal at level 0. Reset leaves the level unchanged.
/// </summary>
public class SmModeMgr
{
    private int _maximumModeLv = 0;
    private SmModeType _smModeType = SmModeType.InvalidType;

    public SmModeMgr(InGameScene inGameScene){}

    public void Start()
    {
        _smModeType = SmModeType.NewNormal;
    }

    public void End()
    {
        Reset();
    }

    public void Init(InGameSaveData inGameSaveData)
    {}

    public void Reset()
    {
        _smModeType = SmModeType.InvalidType;
    }

    public void HandleCmSlotPattern(CmSlotPattern cmSlotPattern)
    {
        if(_smModeType == SmModeType.InvalidType){
            switch (cmSlotPattern){
                case CmSlotPattern.TwoBurst:
                case CmSlotPattern.ThreeBurst:
                case CmSlotPattern.TwoSteal:
                case CmSlotPattern.ThreeSteal:
                case CmSlotPattern.TwoSearch:
                case CmSlotPattern.ThreeSearch:
                    float randomValue = ClientCommonFunc.GetRandomFloat();
                    float probValue = ClientLogicConst._data.MaximumModeProb * 100;
                    if(randomValue <= probValue){
                        _smModeType = SmModeType.Maximum;
                        _maximumModeLv = 1;
                    }
                    break;
            }
        }else if(_smModeType == SmModeType.Maximum && cmSlotPattern == CmSlotPattern.NoMatchSlot){
            _smModeType = SmModeType.Normal;
            _maximumModeLv = 0;
        }
    }

    public SmModeType GetSmModeType()
    {
        return _smModeType;
    }

    public int GetmaximumModeLv()
    {
        return _maximumModeLv;
    }

    public SmModeData GetSmModeData()
    {
        var sm = new SmModeData(_smModeType, _maximumModeLv);
        return sm;
    }
}
