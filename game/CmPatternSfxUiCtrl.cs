/*
 * Plays a slot-pattern sfx named by the popup data and closes when that sfx is destroyed. For the
 * ThreeDanger pattern, the data is read as RaidEnemySfxUiData. The enemy's battle illustration and
 * language-specific name sprite are then loaded as transparent materials into the sfx's hero and
 * font slots.
 */
using UnityEngine;

public class CmPatternSfxUiCtrl : PopUpUiCtrl
{
    private CmPatternSfxUiData _uiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CmPatternSfx);
    }


    #endregion

    #region Public method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as CmPatternSfxUiData;

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId(_uiData._sfxName, SfxDestroyCb);

        if (_uiData._cmSlotPattern == CmSlotPattern.ThreeDanger)
        {
            RaidEnemySfxUiData raidEnemySfxUiData = _uiData as RaidEnemySfxUiData;

            EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(raidEnemySfxUiData._enemyDbId);

            Texture2D heroTexture = RbResources.Instance.Load(enemyDbData.illustBattlePath, typeof(Texture2D), false) as Texture2D;
            Material material_hero = ClientCommonFunc.CreateTransparentColoresMaterial(heroTexture);
            _sfxContainer.SetResourceSlot("hero", material_hero);

            CommonDefine.LangType lan = ClientViewConst._setupData._country;

            // The name sprite path is the enemy's base path plus the postfix for the configured
            // country, so each language loads its own texture.
            string fontPath = enemyDbData.nameSpPath + ResPostFixDbMgr.GetPostFix(lan);
            Texture2D fontTexture = RbResources.Instance.Load(fontPath, typeof(Texture2D), false) as Texture2D;
            Material material_font = ClientCommonFunc.CreateTransparentColoresMaterial(fontTexture);
            _sfxContainer.SetResourceSlot("font", material_font);
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    #endregion

    #region Private method

    private void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        if (eventType == SfxEventType.Destroy)
        {
            // Closing and unloading unused assets happen only when sfx is enabled in the setup
            // data; all other event types are ignored.
            if (ClientViewConst._setupData._sfxOn)
            {
                Deactivate();
                RbResources.Instance.UnloadUnusedAssets();
            }
        }
    }
    #endregion
}
