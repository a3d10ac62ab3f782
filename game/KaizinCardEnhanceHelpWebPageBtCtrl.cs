/// <summary>
/// Opens a help page chosen by the enhance scene's current page. The extend-level and skill-enhance
/// pages use their own page ids, which are public fields defaulting to -1, and every other page
/// falls back to the inherited _helpWebPageId. OnClick reads the scene controller from the init
/// data, so Init must first receive a KaizinCardEnhanceHelpWebPageBtInitData.
/// </summary>
public class KaizinCardEnhanceHelpWebPageBtCtrl : WebPageBtCtrl
{

    private KaizinCardEnhanceHelpWebPageBtInitData _initData;


    public int			_helpWebPageIdForExtendLv	        = -1;	// [KaizinCardEnhanceScene_ExtendLv]の説明ページのID
    public int          _helpWebPageIdForEnhanceSkill       = -1;   // [KaizinCardEnhanceScene_Skill]の説明ページのID


    //=================================== Ui関連 ==================================

    // Ui_初期
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        _initData = initData as KaizinCardEnhanceHelpWebPageBtInitData;
    }

    //=============================================================================

    /// <summary>
    /// クリック時
    /// </summary>
    private void OnClick()
    {
        UiId uiId = _initData._kaizinCardEnhanceSceneUiCtrl.GetCurEnhancePageUiId();
        if (uiId == UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi)
        {
            OpenWebPage(_helpWebPageIdForExtendLv);
        }
        else if (uiId == UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi)
        {
            OpenWebPage(_helpWebPageIdForEnhanceSkill);
        }
        else
        {
            OpenWebPage(_helpWebPageId);
        }
    }
}
