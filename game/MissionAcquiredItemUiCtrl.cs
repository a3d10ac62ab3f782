/*
 * Shows one item id as exactly one of three thumbnails. Init caches the thumbnail controllers from
 * their prefab slots. UpdateUi hides all three, then uses ClientCommonFunc.GetItemCategoryType to
 * pick the kaizin card (1), parts card (2) or normal item (0) thumbnail.
 */
using UnityEngine;

public class MissionAcquiredItemUiCtrl : UiCtrl
{
    public PrefabSlot _KaizinCardThumbUiPs;
    private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;
    public PrefabSlot _PartsCardThumbUiPs;
    private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;
    public PrefabSlot _NormalItemThumbUiPs;
    private NormalItemThumbUiCtrl _normalItemThumbUiCtrl;


    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // The null checks make repeated Init cheap, and ClearRewardCardListCtrl calls Init on
        // every slot at each update.
        if (_kaizinCardThumbUiCtrl == null)
        {
            _kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
        }

        if (_partsCardThumbUiCtrl == null)
        {
            _partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
        }

        if (_normalItemThumbUiCtrl == null)
        {
            _normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
        }

    }


    public virtual void ActivateAndUpdateUi(int itemId)
    {
        Activate();
        UpdateUi(itemId);
    }


    /// <summary>
    /// DropAreaUIカード
    /// </summary>
    public virtual void UpdateUi(int itemId)
    {
        // Hiding all three first keeps only the chosen thumbnail visible when a slot is reused.
        // Any other category leaves all three hidden.
        _kaizinCardThumbUiCtrl.Deactivate();
        _partsCardThumbUiCtrl.Deactivate();
        _normalItemThumbUiCtrl.Deactivate();

        // 探索中, カードID==アイテムIDとして利用している. Id帯によってカテゴリ判断
        int categoryType = ClientCommonFunc.GetItemCategoryType(itemId);
        switch (categoryType)
        {
            case 1:
                _kaizinCardThumbUiCtrl.ActivateAndUpdateUi(itemId);
                break;
            case 2:
                _partsCardThumbUiCtrl.ActivateAndUpdateUi(itemId);
                break;
            case 0:
                _normalItemThumbUiCtrl.ActivateAndUpdateUi(itemId);
                break;

            default:
                break;
        }

    }
}
