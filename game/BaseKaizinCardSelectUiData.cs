/// <summary>
/// Passes the enhance scene controller as UI data to the base card selection screen.
/// </summary>
public class BaseKaizinCardSelectUiData : IUiData
{
    public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl;


    public BaseKaizinCardSelectUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
    {
        _kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
    }
}
