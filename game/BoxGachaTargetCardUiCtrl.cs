/*
 * Shows one target card of a box gacha: its thumbnail, name, a remark about its attack multiplier,
 * and either a tint or a rarity colouring depending on whether the card was obtained. Init must
 * run first, because it caches the thumbnail controller and the owning pop-up. Clicking the
 * thumbnail closes the owning BoxGachaPopUpUiCtrl and queues the card's detail pop-up.
 * BoxGachaTargetCardUiInitData carries that owner.
 */
using UnityEngine;

public class BoxGachaTargetCardUiCtrl : UiCtrl
{
    public UISprite _Background;
    public PrefabSlot _KaizinCardThumbUi;
    private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;

    private KaizinCardDataCv _kaizinCardDataCv;

    public Color _GetTargetCardColor;
    public GameObject _PassiveDeco;
    public UILabel _NameLb;
    public UILabel _TargetCommentLb;
    public Color _GetTargetRarityColor;

    public Color _EventBoxGachaRarePlusNameColor;
    public Color _EventBoxGachaRarePlusNameOutLineColor;
    public Color _EventBoxGachaRareNameColor;
    public Color _EventBoxGachaRareNameOutLineColor;

    private BoxGachaTargetCardUiInitData _boxGachaTargetCardUiInitData;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        _boxGachaTargetCardUiInitData = initData as BoxGachaTargetCardUiInitData;
        // The thumbnail controller is looked up and initialised only once, so repeated Init calls
        // reuse it.
        if (_kaizinCardThumbUiCtrl == null)
        {
            _kaizinCardThumbUiCtrl = _KaizinCardThumbUi._go.GetComponent<KaizinCardThumbUiCtrl>();
            _kaizinCardThumbUiCtrl.Init();
        }
    }

    public void ActivateAndUpdateUi(int kaiznCardDbId, bool isGet = false)
    {
        Activate();
        
        // UpdateUi must run before the multiplier lookup, because it sets _kaizinCardDataCv.
        UpdateUi(kaiznCardDbId);

        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaiznCardDbId);
        string targetCardName = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
        _NameLb.text = targetCardName;

        int multiplyValue = ClCvCommonInterface.Instance._clCtrl.GetCardMultiplyValue(_kaizinCardDataCv._id);
        string remark = null;
        // A positive multiplier produces an attack-multiplier remark with that value; zero or less
        // produces the other remark.
        if (multiplyValue > 0)
        {
            remark = CapDbMgr.GetCap("gacha_premium_target_atk_mul", multiplyValue);
        }
        else
        {
            remark = CapDbMgr.GetCap("gacha_premium_target_sr_plus");
        }
        _TargetCommentLb.text = remark;

        // An obtained card shows the passive decoration and tints every widget under the name,
        // thumbnail and remark, including inactive ones, with fixed colours.
        if (isGet)
        {
            _PassiveDeco.SetActive(true);
            DoTintEffect(_NameLb.gameObject, ClientViewConst._colorSetting._misionLockedCardIconColor);
            DoTintEffect(_KaizinCardThumbUi._go, _GetTargetCardColor);
            DoTintEffect(_TargetCommentLb.gameObject, _GetTargetRarityColor);
        }
        else
        { 
            _PassiveDeco.SetActive(false); 
            // Unobtained cards hide the decoration and colour only the name by rarity.
            RarityTypeLabelEffect(ClientCommonFunc.GetRarityType(kaizinCardDbData.rarityType), _NameLb);
        }
    }

    private void RarityTypeLabelEffect(RarityType rarityType , UILabel label)
    {
        // Rare and SuperRare share one colour pair, and RarePlus and SuperRarePlus share another;
        // other rarities leave the label untouched.
        switch (rarityType)
        {
            case RarityType.Rare:
            case RarityType.SuperRare:
                label.color =_EventBoxGachaRareNameColor;
                label.effectStyle = UILabel.Effect.Outline;
                label.effectColor = _EventBoxGachaRareNameOutLineColor;
                break;
            case RarityType.RarePlus:
            case RarityType.SuperRarePlus:
                label.color = _EventBoxGachaRarePlusNameColor;
                label.effectStyle = UILabel.Effect.Outline;
                label.effectColor = _EventBoxGachaRarePlusNameOutLineColor;
                break;
            default:
                break;
        }
    }

    private void DoTintEffect(GameObject go, Color targetColor)
    {
        // Passing true includes inactive children, so widgets that are hidden now also take the
        // colour.
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        foreach (var w in widgets)
        {
            w.color = targetColor;
        }
    }

    public void HandleClickKaizinCardThumbUi()
    {
        // Closes the owning pop-up before queuing the detail pop-up for the current scene.
        _boxGachaTargetCardUiInitData._boxGachaPopUpUiCtrl.Deactivate();
        PopUpUiData uiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _kaizinCardDataCv, null, true, true);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData));
    }

    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
    {
        _kaizinCardDataCv = kaizinCardDataCv;
        _kaizinCardThumbUiCtrl.UpdateUi(_kaizinCardDataCv);

    }

    public void UpdateUi(int kaiznCardDbId)
    {
        // Wraps a database id in a new KaizinCardDataCv, which then drives the thumbnail and the
        // multiplier lookup.
        UpdateUi(new KaizinCardDataCv(kaiznCardDbId));
    }

    public override void Reset()
    {
        base.Reset();
    }
}

public class BoxGachaTargetCardUiInitData : IUiInitData
{
    public BoxGachaPopUpUiCtrl _boxGachaPopUpUiCtrl;
    public BoxGachaTargetCardUiInitData(BoxGachaPopUpUiCtrl boxGachaPopUpUiCtrl)
    {
        _boxGachaPopUpUiCtrl = boxGachaPopUpUiCtrl;
    }
}
