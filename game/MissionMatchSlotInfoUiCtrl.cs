/*
 * Fills a popup listing the match patterns for the slot machine type given in
 * MissionMatchSlotInfoPopUpUiData. ActivateAndUpdateUi stores the data and calls UpdateUi, which
 * picks the ConquestMach or TacticsMach variant. Both variants read patterns 1 to 10 from their
 * pattern database, set each row's icons and caption, and hide rows 11 to 15.
 */
using UnityEngine;


public class MissionMatchSlotInfoUiCtrl : PopUpUiCtrl
{
    public MissionMatchSlotInfoItemUiCtrl[] _itemList;
    public Transform _itemGroup;

    private MissionMatchSlotInfoPopUpUiData _uiData;


    // 順序として派生UiCtrlからbase.Init()実行なので、Init等を使用せずここで設定
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MissionMatchSlotInfoUi); // ここでUi_Idセット Awake使用理由などは、ClientViewCommonFunc.Ui_Id.csの該当メソッド参照
    }


    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as MissionMatchSlotInfoPopUpUiData;

        UpdateUi();
    }


    private void UpdateUi()
    {
        // Any other SlotMachType updates nothing and leaves the rows as they were.
        if (_uiData._slotMachType == SlotMachType.ConquestMach)
        {
            UpdateForCm();
        }
        else if (_uiData._slotMachType == SlotMachType.TacticsMach)
        {
            UpdateForTm();
        }
    }

    private void UpdateForCm()
    {
        // The chance icon is fetched once and placed third in every two-match pattern.
        SlotDataDb chanceSlotDb = CmSlotDbMgr.Instance.GetSlotDataDb("chance");
        CmSlotPatternDataDb cmSlotPatternDataDb = null;

        // Pattern i fills _itemList[i - 1], so patterns 1 to 10 cover indices 0 to 9. With the
        // hiding loop below, _itemList needs at least 15 entries and each row's _spriteList at
        // least 3.
        for (int i = 1; i <= 10; i++)
        {
            cmSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb((int)SlotMachType.ConquestMach, i);
            SlotDataDb slotDataDb = CmSlotDbMgr.Instance.GetSlotDataDb(cmSlotPatternDataDb.matchSlotId);
            _itemList[i - 1]._spriteList[0].spriteName = slotDataDb.iconAtlasSpName + "_alpha";
            _itemList[i - 1]._spriteList[1].spriteName = slotDataDb.iconAtlasSpName + "_alpha";
            
            // matchCount 3 repeats the matched icon, and 2 puts the chance icon third. Any other
            // count leaves the third sprite's name unchanged.
            if (cmSlotPatternDataDb.matchCount == 3)
            {
                _itemList[i - 1]._spriteList[2].spriteName = slotDataDb.iconAtlasSpName + "_alpha";
            }
            else if (cmSlotPatternDataDb.matchCount == 2)
            {
                _itemList[i - 1]._spriteList[2].spriteName = chanceSlotDb.iconAtlasSpName + "_alpha";
            }
            else
            {
                //失敗の場合は表示されない
            }

            foreach (UISprite sprite in _itemList[i-1]._spriteList)
            {
                // MakePixelPerfect runs after the names are set, so each sprite is sized to its
                // new image.
                sprite.MakePixelPerfect();
            }

            _itemList[i - 1]._descLb.text = CapDbMgr.GetCap(cmSlotPatternDataDb.descCapId2);
        }

        // Rows 11 to 15 are hidden on every update. Nothing here activates rows 1 to 10, so they
        // keep their existing active state.
        for (int i = 11; i <= 15; i++)
        {
            _itemList[i - 1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same layout as UpdateForCm, but patterns and slots come from the tactics managers, and the
    /// pattern lookup takes only the index.
    /// </summary>
    private void UpdateForTm()
    {
        SlotDataDb chanceSlotDb = TmSlotDbMgr.Instance.GetSlotDataDb("chance");
        TacticsMachSlotPatternDbData tmSlotPatternDataDb = null;

        for (int i = 1; i <= 10; i++)
        {
            tmSlotPatternDataDb = TacticsMachSlotPatternDbMgr.Instance.GetTmSlotPatternDataDb(i);
            SlotDataDb slotDataDb = TmSlotDbMgr.Instance.GetSlotDataDb(tmSlotPatternDataDb.matchSlotId);
            _itemList[i - 1]._spriteList[0].spriteName = slotDataDb.iconAtlasSpName + "_alpha";
            _itemList[i - 1]._spriteList[1].spriteName = slotDataDb.iconAtlasSpName + "_alpha";

            if (tmSlotPatternDataDb.matchCount == 3)
            {
                _itemList[i - 1]._spriteList[2].spriteName = slotDataDb.iconAtlasSpName + "_alpha";
            }
            else if (tmSlotPatternDataDb.matchCount == 2)
            {
                _itemList[i - 1]._spriteList[2].spriteName = chanceSlotDb.iconAtlasSpName + "_alpha";
            }
            else
            {
                //失敗の場合は表示されない
            }

            foreach (UISprite sprite in _itemList[i - 1]._spriteList)
            {
                sprite.MakePixelPerfect();
            }

            _itemList[i - 1]._descLb.text = CapDbMgr.GetCap(tmSlotPatternDataDb.descCapId2);
        }

        for (int i = 11; i <= 15; i++)
        {
            _itemList[i - 1].gameObject.SetActive(false);
        }
    }
}
