/*
 * Shows one card thumbnail in a selection list. Drawing is handed to a nested
 * KaizinCardInfoThumbUiCtrl, which Init fetches from the prefab slot, so Init must run before
 * UpdateUi. A card whose current level already equals its level table's max level is covered by
 * the unable-select sprite and label. OnClick reads that sprite to decide whether to send the
 * select event.
 */
using UnityEngine;

public class BaseKaizinCardItemUiCtrl : KaizinCardLongTouchUiCtrl
{
    // UI部品
    public PrefabSlot			_KaizinCardItemUi;			    // 改造カードItemのUI
    public GameObject			_unableSelectSp;			    // 選択不可用のスプライト
    public UILabel				_unableSelectLb;			    // 選択不可を示すラベル

    //=================================== Ui関連 ==================================

    // Ui_初期化
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // The nested controller is looked up on every Init, and UpdateUi and
        // UpdateUiByInfoRotation both depend on it.
        _kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
        _kaizinCardItemUiCtrl.Init();
    }

    public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
    {
        Activate();
        UpdateUi(kaizinCardDataCv);
    }

    // Ui_更新
    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
    {
        _kaizinCardItemUiCtrl.UpdateUi(kaizinCardDataCv);

        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
        LevelKaizinDbData levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(kaizinCardDbData.levelKaizinDbId, kaizinCardDataCv._extLv);
        // The current level is computed from the card's extension level and accumulated value. It
        // is compared with the max level of the level table chosen for that extension level, and
        // an equal result blocks selection.
        if (levelKaizinDbData.maxLv == LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, kaizinCardDataCv._extLv, kaizinCardDataCv._accCal))
        {
            NGUITools.SetActive(_unableSelectSp, true);
            NGUITools.SetActive(_unableSelectLb.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(_unableSelectSp, false);
            NGUITools.SetActive(_unableSelectLb.gameObject, false);
        }

        // The card id is kept in _itemId after the visuals are updated.
        _itemId = kaizinCardDataCv._id;
    }

    // Ui_カード情報回転更新
    public override void UpdateUiByInfoRotation(int currentInfoRotation)
    {
        _kaizinCardItemUiCtrl.UpdateUiByInfoRotation(currentInfoRotation);
    }

    //=============================================================================

    /// <summary>
    /// クリック時
    /// </summary>
    protected override void OnClick()
    {
        // Blocked cards ignore the click entirely, with no event and no sound. activeInHierarchy
        // is also false when any parent is inactive.
        if (!_unableSelectSp.activeInHierarchy)
        {
            CvEventMgr.SendClickBaseKaizinCardItemUiSelectBtEvent(new CvEventMgr.ClickBaseKaizinCardItemUiSelectBtEventArgs(_kaizinCardItemUiCtrl._kaizinCardDataCv));

            ClientViewConst._soundMgrCtrl.PlayEffectSound("base_select");
        }
    }
}
