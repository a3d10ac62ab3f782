/// <summary>
/// Init data that gives the help button the enhance scene controller it asks for the current page.
/// </summary>
public class KaizinCardEnhanceHelpWebPageBtInitData : IUiInitData
{

    public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl;


    public KaizinCardEnhanceHelpWebPageBtInitData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
    {
        _kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
    }
}
