/*
 * Fills the evolution material slots: one for a card, one for a normal item and one for a parts
 * card, plus an item thumbnail that reports its clicks. The ActivateAndUpdateUi methods clear the
 * slot to an empty box when there is no owned data and no material id of the right item category;
 * the item slot also clears when it is not a material slot. Otherwise they enable the collider,
 * activate the slot and call UpdateUi. The card and parts slots' UpdateUi builds placeholder data
 * from the material id when nothing is owned, and shows the required and owned counts. It also
 * tints the slot with the not-enough colour when fewer are owned than required.
 */
using UnityEngine;


public class EvolveMaterialCardSlotUiCtrl : AKaizinCardThumbUiCtrl {
    public PrefabSlot _KaizinCardItemUi;
    public KaizinCardInfoThumbUiCtrl _kaizinCardItemUiCtrl {
        get;
        protected set;
    }


    public GameObject _countUi;
    public UILabel _requireCountLb;

    public GameObject _boxSp;
    public UILabel _ownershipCountLb;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
        _kaizinCardItemUiCtrl.Init();
    }

    /// <summary>
    /// Disabling the collider keeps an empty slot from opening the detail popup.
    /// </summary>
    public void ClearSlot() {
        GetComponent<BoxCollider>().enabled = false;
        _boxSp.SetActive(true);
        _countUi.SetActive(false);
        _kaizinCardItemUiCtrl.Deactivate();
    }

    public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv, int count, int reqCount, int baseCardId, int materId) {
        if (kaizinCardDataCv == null) {
            // A null card is still shown when materId is a card id, as a placeholder built in
            // UpdateUi; -1 or another item category clears the slot.
            if (materId == -1 || ClientCommonFunc.GetItemCategoryType(materId) != (int)ItemCategory.KaizinCard) {
                ClearSlot();
                return;
            }
        }

        GetComponent<BoxCollider>().enabled = true;
        Activate();
        UpdateUi(kaizinCardDataCv, count, reqCount, baseCardId, materId);
    }

    public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv, int count, int reqCount, int baseCardId) {
        // Here baseCardId doubles as the material id, so its category decides whether a missing
        // card still gets a placeholder.
        if (kaizinCardDataCv == null && ClientCommonFunc.GetItemCategoryType(baseCardId) != (int)ItemCategory.KaizinCard) {
            ClearSlot();
            return;
        }

        GetComponent<BoxCollider>().enabled = true;
        Activate();
        UpdateUi(kaizinCardDataCv, count, reqCount, baseCardId, baseCardId);
    }

    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv, int count, int reqCount, int baseCardId, int materId) {
        KaizinCardDataCv useKaizinCardDataCv = null;

        if (kaizinCardDataCv == null) {
            // The placeholder uses the material id as its database id and zero levels, so it shows
            // which card is needed rather than an owned one.
            useKaizinCardDataCv = new KaizinCardDataCv(-1, materId, false, null /*greSockList*/, 0/*skillLv*/, 0/*accCal*/, 0/*extLv*/,
                                                       0/*exp*/, false /*_isNew*/, SupporterType.None);
        } else {
            useKaizinCardDataCv = kaizinCardDataCv;
        }

        _boxSp.SetActive(false);
        // The tint of an earlier update is cleared before the thumb sets its own colours.
        foreach (var t in GetComponentsInChildren<UITexture>()) t.color = Color.white;
        foreach (var s in GetComponentsInChildren<UISprite>()) s.color = Color.white;
        _kaizinCardItemUiCtrl.UpdateUi(useKaizinCardDataCv);
        _requireCountLb.text = reqCount.ToString();

        if (_ownershipCountLb != null) {
            _ownershipCountLb.text = count.ToString(); 
        } 
        
        // This is true when fewer are owned than required: count 1 with reqCount 2 tints the slot,
        // while count 2 with reqCount 2 does not.
        var isEnough = count >= reqCount ? false : true; 
        if (isEnough) {
            // GetComponentsInChildren without includeInactive skips inactive children, so only the
            // elements active now are tinted.
            var textures = GetComponentsInChildren<UITexture>();
            foreach (var tex in textures) {
                tex.color = ClientViewConst._colorSetting._notEnoughEvolveMaterialColor;
            }

            var sprtes = GetComponentsInChildren<UISprite>(); 
            foreach (var spr in sprtes) {
                spr.color = ClientViewConst._colorSetting._notEnoughEvolveMaterialColor;
            }
        } 
    }

    public override void UpdateUiByInfoRotation(int currentInfoRotation) {
        _kaizinCardItemUiCtrl.UpdateUiByInfoRotation(currentInfoRotation);
    }

    void OnClick() {
        // Opens the card detail popup, queued through the event manager for the current scene, for
        // the card shown in the thumb, which may be a placeholder.
        var sceneUiId = GetRootUiCtrl()._curSceneUiId;
        var popUpUiData = new KaizinCardDetailInfoUiData(sceneUiId, _kaizinCardItemUiCtrl._kaizinCardDataCv, null, false, true);

        CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(activateQueuedPopUpUiEventArgs);
    }
}

public class EvolveMaterialItemSlotUiCtrl : UiCtrl {
    public PrefabSlot _NormalItemThumbUiPs;

    NormalItemThumbUiCtrl _normalItemThumbUiCtrl;

    public GameObject _countUi;
    public UILabel _requireCountLb;

    public GameObject _boxSp;
    public UILabel _ownershipCountLb;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
    }

    public void ClearSlot() {
        // Deactivate runs first, then the slot object is turned back on, so the empty box sprite,
        // which is a child, can still show.
        Deactivate();
        _normalItemThumbUiCtrl.gameObject.SetActive(false);
        _countUi.SetActive(false);
        gameObject.SetActive(true);
        _boxSp.gameObject.SetActive(true);
    }

    public void ActivateAndUpdateUi(int normalItemId, int count, int reqCount, int baseCardId, int materId, bool isMaterialItem) {
        // A non-material slot always clears; a material slot clears only when it has no item and
        // materId is -1 or not a normal item id.
        if (isMaterialItem) {
            if (normalItemId == -1) {
                if (materId == -1 || ClientCommonFunc.GetItemCategoryType(materId) != (int)ItemCategory.NormalItem) {
                    ClearSlot();
                    return;
                }
            }
        } else {
            ClearSlot();
            return;
        }

        GetComponent<BoxCollider>().enabled = true;
        Activate();
        UpdateUi(normalItemId, count, reqCount, baseCardId, materId);
    }

    public void UpdateUi(int normalItemId, int count, int reqCount, int baseCardId, int materId) {
        // With no owned item (id -1), the thumb shows materId with the given count instead.
        var unknownNormalItemCvData = new NormalItemCvData(normalItemId == -1 ? materId : normalItemId, count);
        _normalItemThumbUiCtrl.UpdateUi(unknownNormalItemCvData);
        _normalItemThumbUiCtrl.gameObject.SetActive(true);
    }
}

class EvolveMaterialItemThumUiCtrl : NormalItemThumbUiCtrl {
    void OnClick() {
        // Passes this thumb's current item data to the material item select event.
        CvEventMgr.SendClickEvolveMaterialItemSelectEvent(new CvEventMgr.ClickEvolveMaterialItemSelectEventArgs(_normalItemCvData));
    }
}

public class EvolveMaterialPartsSlotUiCtrl : UiCtrl {
    public PrefabSlot _PartsCardThumbUiPs;
    PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

    public GameObject _countUi;
    public UILabel _requireCountLb;

    public GameObject _boxSp;
    public UILabel _ownershipCountLb;

    // To set needed index when parts're all.
    public int slotIndex = -1;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
    }

    public void ClearSlot() {
        _boxSp.SetActive(true);
        _countUi.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;
        _partsCardThumbUiCtrl.Deactivate();
    }

    public void ActivateAndUpdateUi(PartsCardDataCv partsCardDataCv, int count, int reqCount, int baseCardId, int materId) {
        if (partsCardDataCv == null) {
            // Same rule as the card slot, but checked against the parts card category.
            if (materId == -1 || ClientCommonFunc.GetItemCategoryType(materId) != (int)ItemCategory.PartsCard) {
                ClearSlot();
                return;
            }
        }

        GetComponent<BoxCollider>().enabled = true;
        Activate();
        UpdateUi(partsCardDataCv, count, reqCount, baseCardId, materId);
    }

    public void UpdateUi(PartsCardDataCv partsCardDataCv, int count, int reqCount, int baseCardId, int materId) {
        PartsCardDataCv usePartsCardDataCv = null;

        if (partsCardDataCv == null) {
            // A missing parts card is replaced by one built from materId, so the slot still shows
            // the required part.
            usePartsCardDataCv = new PartsCardDataCv(-1, materId, false);
        } else {
            usePartsCardDataCv = partsCardDataCv;
        }

        _boxSp.SetActive(false);
        _partsCardThumbUiCtrl.UpdateUi(usePartsCardDataCv);
        _requireCountLb.text = reqCount.ToString();

        if (_ownershipCountLb != null) {
            _ownershipCountLb.text = count.ToString(); 
        } 
        
        // Colours are reset to white after the thumb update, so a slot that now has enough loses
        // the tint from an earlier call.
        foreach (var t in GetComponentsInChildren<UITexture>()) t.color = Color.white;
        foreach (var s in GetComponentsInChildren<UISprite>()) s.color = Color.white;
        var isEnough = count >= reqCount ? false : true; 
        if (isEnough) {
            var textures = GetComponentsInChildren<UITexture>();
            foreach (var tex in textures) {
                tex.color = ClientViewConst._colorSetting._notEnoughEvolveMaterialColor;
            }

            var sprtes = GetComponentsInChildren<UISprite>(); 
            foreach (var spr in sprtes) {
                spr.color = ClientViewConst._colorSetting._notEnoughEvolveMaterialColor;
            }
        } 
    }
}
