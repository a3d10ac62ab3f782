/*
 * Reveals a list of gacha cards one at a time in a full-card view. UpdateData resets the position
 * and each UpdateUi call shows the next card. From the second card on, the tap area (_bind) is
 * hidden while a rarity-based effect and sound play, then re-enabled after a delay.
 * HandleClickCardBind advances on taps and, once every card has been shown, hands off to the
 * effect UI and resets the position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SerialGachaKaizinCardUiCtrl : UiCtrl {
    public PrefabSlot _kaizinCardFullUiPs;
    public UITexture _bind;
    public GameObject _serialGachaSfxUi;

    private KaizinCardFullUiCtrl _kaizinCardFullUiCtrl;
    private List<KaizinCardDataCv> _kaizinCardDataList;
    private SfxContainer _kaizinRarity = null;
    private KaizinType _kaizinType;
    private int _kaizinCardindex = -1;

    public override void Init(IUiInitData initData = null) {
        base.Init(initData);
        _kaizinCardFullUiCtrl = _kaizinCardFullUiPs._go.GetComponent<KaizinCardFullUiCtrl>();
    }

    public override void Activate() {
        base.Activate();
    }

    public override void Deactivate() {
        base.Deactivate();
        // Puts the tap area's collider back to its full 455x830 size when hiding.
        _bind.GetComponent<BoxCollider>().size = new Vector3(455f, 830f, 1f);
    }

    /// <summary>
    /// Must be called before UpdateUi or HandleClickCardBind, which read the stored list.
    /// </summary>
    public void UpdateData(List<KaizinCardDataCv> kaiznCardDataCvList, KaizinType kaizinType) {
        _kaizinCardindex = 0;
        _kaizinCardDataList = kaiznCardDataCvList;
        _kaizinType = kaizinType;
    }

    public void UpdateUi() {
        // Nothing happens once the index reaches the list size.
        if (_kaizinCardindex < _kaizinCardDataList.Count) {
            KaizinCardDbData kaizinCardData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataList[_kaizinCardindex]._id);
            RarityType kaizinCardRarity = KaizinCardDbMgr.GetKaizinCardRarity(kaizinCardData.rarityType);
            _kaizinCardFullUiCtrl.ActivateAndUpdateUi(_kaizinCardDataList[_kaizinCardindex]);
            // The first card (index 0) is shown with no effect or sound, and the tap area stays as
            // it is.
            if (_kaizinCardindex > 0) {
                _bind.gameObject.SetActive(false);
                if (kaizinCardRarity == RarityType.Rare) {
                    _kaizinRarity = SfxManager.instance.LoadSfxBySfxId("MoneyConsecutivelyGachaCard");
                    _kaizinRarity.SetGameObjectSlot("card", _kaizinCardFullUiCtrl.gameObject);
                    ClientViewConst._soundMgrCtrl.OneShotPlay("gahca_rare");
                } else if (kaizinCardRarity == RarityType.RarePlus || kaizinCardRarity == RarityType.SuperRare || kaizinCardRarity == RarityType.SuperRarePlus) {
                    // Both slots of this effect hold the same full-card view. The second proxy's
                    // target card then gets the same card data.
                    SfxContainer _kaizinGrade06 = SfxManager.instance.LoadSfxBySfxId("MoneyConsecutivelyGachaCardJin");
                    _kaizinGrade06.SetGameObjectSlot("card01", _kaizinCardFullUiCtrl.gameObject);
                    _kaizinGrade06.SetGameObjectSlot("card02", _kaizinCardFullUiCtrl.gameObject);

                    SfxProxy[] _kaizinSfxProxyArr = _kaizinGrade06.GetComponentsInChildren<SfxProxy>();
                    KaizinCardFullUiCtrl _kaizinSfxCard = _kaizinSfxProxyArr[1].GetTarget().GetComponent<KaizinCardFullUiCtrl>();
                    _kaizinSfxCard.UpdateMulCardInfoUi(_kaizinCardFullUiCtrl.GetKaizinCardDataCv());
                    AideDbData _aideDataDb = AideDbMgr.Instance.GetAideDataDb(_kaizinType);
                    // Plays the first super-rare voice of the aide for the stored type.
                    ClientViewConst._soundMgrCtrl.PlaySystemVoice(_aideDataDb.gachaSuperRare[0].soundDbId);
                    ClientViewConst._soundMgrCtrl.OneShotPlay("gahca_superrare");
                    ClientViewFunc.Vibrate();
                } else if (kaizinCardRarity == RarityType.Normal || kaizinCardRarity == RarityType.NormalPlus) {
                    ClientViewConst._soundMgrCtrl.OneShotPlay("gahca_normal");
                }
                // After the last card the tap area stays hidden. Otherwise it returns after 0.5 s
                // for normal cards and 4 s for the rest.
                if (_kaizinCardindex != _kaizinCardDataList.Count - 1) {
                    if (kaizinCardRarity == RarityType.Normal || kaizinCardRarity == RarityType.NormalPlus) {
                        StartCoroutine(Delay(0.5f));
                    } else {
                        StartCoroutine(Delay(4.0f));
                    }
                }
            }
            // Example with three cards: the calls show index 0, 1 and 2, leaving the index at 3
            // (equal to Count).
            _kaizinCardindex++;
        }
    }

    /// <summary>
    /// Shows a single card directly, without touching the card list or the index.
    /// </summary>
    public void UpdateAndActivate(KaizinCardDataCv kaizinCardDataCv) {
        Activate();
        _kaizinCardFullUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
    }

    public void HandleClickCardBind() {
        // This branch runs whether or not the tap area is active. It fires the effect UI's click
        // and restarts the index at 0.
        if (_kaizinCardindex == _kaizinCardDataList.Count) {
            Debug.Log("Bind Click _serialGachaSfxUi");
            _serialGachaSfxUi.GetComponent<SfxUiCtrl>().OnClick();
            _kaizinCardindex = 0;
        } else if (_bind.gameObject.activeSelf) {
            Debug.Log("Bind Click");
            UpdateUi();
        }
    }

    private IEnumerator Delay(float time) {
        yield return new WaitForSeconds(time);
        _bind.gameObject.SetActive(true);
    }
}
