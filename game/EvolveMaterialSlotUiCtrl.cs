/*
 * Drives one material slot of an evolve screen. Each ActivateAndUpdateUi overload handles one
 * material kind: a kaizin card, a parts card or a normal item id. It decides whether the slot is
 * empty, hides every thumbnail, turns on the matching one and hands off to the matching UpdateUi.
 * Each UpdateUi fills the count labels, records _curItemCategory, resets child colors to white and
 * tints them when the owned count is below the required count. OnClick later reads
 * _curItemCategory and the active thumbnail's data to queue a popup. Init must run first, because
 * every other method uses the three thumbnail controllers it fetches.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One slot that can show a card, parts or a normal item, switching the thumbnail by category and
/// remembering it for taps.
/// </summary>
public class EvolveMaterialSlotUiCtrl : UiCtrl {
    /// <summary>
    /// The three prefab slots carry the thumbnail controllers that Init reads. The property setters
    /// are protected, so only this class or a subclass can replace a controller.
    /// </summary>
    public PrefabSlot _KaizinCardItemUi;
    public KaizinCardInfoThumbUiCtrl _kaizinCardItemUiCtrl {
        get;
        protected set;
    }

    public PrefabSlot _PartsCardItemUi;
    public PartsCardThumbUiCtrl _partsCardItemUiCtrl {
        get;
        protected set;
    }

    public PrefabSlot _NormalItemUi;
    public EvolveNormalItemThumbUiCtrl _NormalItemUiCtrl {
        get;
        protected set;
    }

    /// <summary>
    /// _countUi holds the required and owned labels, and _boxSp is the empty-slot sprite, shown
    /// only while the slot is cleared. _ownershipCountLb may be left unassigned, which is why every
    /// UpdateUi checks it for null.
    /// </summary>
    public GameObject _countUi;
    public UILabel _requireCountLb;
    public GameObject _boxSp;
    public UILabel _ownershipCountLb;


    /// <summary>
    /// Set by every UpdateUi and by ClearSlot. It is the only value OnClick checks when choosing a
    /// popup, so it must match the thumbnail that is active.
    /// </summary>
    ItemCategory _curItemCategory;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        // If a prefab object lacks the expected controller, GetComponent yields null and the Init
        // call after it throws. Each controller is initialized here once, before any Activate or
        // UpdateUi uses it.
        _kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
        _kaizinCardItemUiCtrl.Init();
        _partsCardItemUiCtrl = _PartsCardItemUi._go.GetComponent<PartsCardThumbUiCtrl>();
        _partsCardItemUiCtrl.Init();
        _NormalItemUiCtrl = _NormalItemUi._go.GetComponent<EvolveNormalItemThumbUiCtrl>();
        _NormalItemUiCtrl.Init();
    }

    public void ClearSlot() {
        // NGUI delivers taps to OnClick through this collider, so disabling it stops tap events on
        // a cleared slot. Every ActivateAndUpdateUi that reaches a thumbnail turns it back on.
        GetComponent<BoxCollider>().enabled = false;
        _boxSp.SetActive(true);
        _countUi.SetActive(false);
        _kaizinCardItemUiCtrl.Deactivate();
        _partsCardItemUiCtrl.Deactivate();
        _NormalItemUiCtrl.Deactivate();
        // InvalidCategory makes a tap on the cleared slot open nothing.
        _curItemCategory = ItemCategory.InvalidCategory;
    }

    /// <summary>
    /// Hides only the three thumbnails. Unlike ClearSlot, it leaves the collider, the box sprite,
    /// the counts and _curItemCategory as they are.
    /// </summary>
    public void ClearThumbUi() {
        _kaizinCardItemUiCtrl.Deactivate();
        _partsCardItemUiCtrl.Deactivate();
        _NormalItemUiCtrl.Deactivate();
    }

    public void ActivateAndUpdateUi(
        KaizinCardDataCv kaizinCardDataCv, int count, int reqCount, int baseCardId, int matId,
        int masterEvolveItemId, int reqMasterEvolveItemCount, int curMasterEvolveItemCount,
        bool isMasterEvolveItem = false
    ) {
        // The count UI is shown before the check, but ClearSlot hides it again on the empty path.
        _countUi.SetActive(true);
        if (kaizinCardDataCv == null) {
            // Without card data, the slot is still shown when matId is a kaizin card id, and
            // UpdateUi then builds a placeholder from it. A matId of -1 clears the slot before the
            // category lookup runs, and any other category clears it too.
            if (matId == -1 || ClientCommonFunc.GetItemCategoryType(matId) != (int)ItemCategory.KaizinCard) {
                ClearSlot();
                return;
            }
        }

        // All thumbnails are hidden so only the one activated next remains visible.
        ClearThumbUi();
        GetComponent<BoxCollider>().enabled = true;

        // The master evolve item replaces the card, using its own id and counts.
        if (isMasterEvolveItem) {
            // The master path uses the normal item thumbnail and the four-argument UpdateUi, so
            // the category becomes NormalItem and a tap opens the item popup, not the card detail.
            _NormalItemUiCtrl.Activate();
            UpdateUi(curMasterEvolveItemCount, reqMasterEvolveItemCount, baseCardId, masterEvolveItemId);
        } else {
            _kaizinCardItemUiCtrl.Activate();
            UpdateUi(kaizinCardDataCv, count, reqCount, baseCardId, matId);
        }
    }

    public void ActivateAndUpdateUi(
        PartsCardDataCv partsCardDataCv, int count, int reqCount, int baseCardId, int matId,
        int masterEvolveItemId, int reqMasterEvolveItemCount, int curMasterEvolveItemCount,
        bool isMasterEvolveItem = false
    ) {
        _countUi.SetActive(true);
        // Unlike the card overload, null parts always clear the slot with no placeholder.
        if (partsCardDataCv == null) {
            ClearSlot();
            return;
        }
        
        ClearThumbUi();
        GetComponent<BoxCollider>().enabled = true;

        if (isMasterEvolveItem) {
            _NormalItemUiCtrl.Activate();
            UpdateUi(curMasterEvolveItemCount, reqMasterEvolveItemCount, baseCardId, masterEvolveItemId);
        } else {
            _partsCardItemUiCtrl.Activate();
            UpdateUi(partsCardDataCv, count, reqCount, baseCardId, matId);
        }
    }

    public void ActivateAndUpdateUi(
        int matNormItemId, int count, int reqCount, int baseCardId, int matId,
        int masterEvolveItemId, int reqMasterEvolveItemCount, int curMasterEvolveItemCount,
        bool isMasterEvolveItem = false
    ) {
        _countUi.SetActive(true);
        // A required count of zero means no item material, so the slot is cleared.
        if (reqCount == 0) {
            // This check runs before isMasterEvolveItem is read, so a zero reqCount clears the
            // slot even when master evolve counts are passed.
            ClearSlot();
            return;
        }

        ClearThumbUi();
        GetComponent<BoxCollider>().enabled = true;
        // Unlike the card overloads, the normal thumbnail is activated before the branch, since
        // both paths show it.
        _NormalItemUiCtrl.Activate();

        if (isMasterEvolveItem) {
            UpdateUi(curMasterEvolveItemCount, reqMasterEvolveItemCount, baseCardId, masterEvolveItemId);
        } else {
            // The item id comes from matNormItemId and the owned amount from count.
            UpdateUi(count, reqCount, baseCardId, matNormItemId);
        }

    }

    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv, int count, int reqCount, int baseCardId, int matId) {
        KaizinCardDataCv useKaizinCardDataCv = null;

        // A null card becomes a placeholder whose first argument is -1, built from matId with the
        // remaining values zero, false or null, so the thumbnail can still show the required card.
        if (kaizinCardDataCv == null) {
            useKaizinCardDataCv = new KaizinCardDataCv(-1, matId, false, null /*greSockList*/, 0/*skillLv*/, 0/*accCal*/, 0/*extLv*/,
                                                       0/*exp*/, false /*_isNew*/, SupporterType.None);
        } else {
            useKaizinCardDataCv = kaizinCardDataCv;
        }

        // The category is recorded so OnClick opens the matching popup.
        _curItemCategory = ItemCategory.KaizinCard;
        // Unity's GetComponentsInChildren without includeInactive reaches only active objects, so
        // only what is active at this point is reset and later tinted.
        ResetMaterialColor();
        _boxSp.SetActive(false);
        _kaizinCardItemUiCtrl.UpdateUi(useKaizinCardDataCv);
        _requireCountLb.text = reqCount.ToString();

        if (_ownershipCountLb != null) {
            _ownershipCountLb.text = count.ToString(); 
        } 
        
        // True when owned is below required; e.g. owned 0 of 1 tints the slot.
        var isEnough = count >= reqCount ? false : true; 
        if (isEnough) {
            // Every active UITexture and UISprite under the slot gets the not-enough color, the
            // thumbnail included. For example, owned 2 of 3 tints the slot, while owned 3 of 3
            // leaves it white.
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

    public void UpdateUi(PartsCardDataCv partsCardDataCv, int count, int reqCount, int baseCardId, int matId) {
        PartsCardDataCv usePartsCardDataCv = null;

        if (partsCardDataCv == null) {
            // A null parts card gets a placeholder built from matId with -1 first. The parts
            // overload of ActivateAndUpdateUi clears the slot on null instead, so only direct
            // callers reach this path.
            usePartsCardDataCv = new PartsCardDataCv(-1, matId, false);
        } else {
            usePartsCardDataCv = partsCardDataCv;
        }

        _curItemCategory = ItemCategory.PartsCard;
        ResetMaterialColor();

        _boxSp.SetActive(false);
        _partsCardItemUiCtrl.UpdateUi(usePartsCardDataCv);
        _requireCountLb.text = reqCount.ToString();

        if (_ownershipCountLb != null) {
            _ownershipCountLb.text = count.ToString(); 
        } 
        
        var isEnough = count >= reqCount ? false : true; 
        // The rule matches the card version: owned 0 of 2 tints the slot, and owned 2 of 2 does
        // not.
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

    /// <summary>
    /// reqNormal is the item id; normalCount is the owned count shown and compared.
    /// </summary>
    public void UpdateUi(int normalCount, int reqCount, int baseCardId, int reqNormal) {
        // NormalItem also covers master evolve items, since all three master paths call this
        // overload.
        _curItemCategory = ItemCategory.NormalItem;
        ResetMaterialColor();

        _boxSp.SetActive(false);
        // The new NormalItemCvData pairs the item id with the owned count. OnClick later reads it
        // back from the thumbnail controller to fill the item popup.
        _NormalItemUiCtrl.UpdateUi(new NormalItemCvData(reqNormal, normalCount), baseCardId);
        _requireCountLb.text = reqCount.ToString();

        if (_ownershipCountLb != null) {
            _ownershipCountLb.text = normalCount.ToString(); 
        } 
        
        // True when owned is below required, which tints the slot.
        var isEnough = normalCount >= reqCount ? false : true; 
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

    /// <summary>
    /// Runs at the start of every UpdateUi, so a tint left from an earlier short material is
    /// cleared before the new counts are compared.
    /// </summary>
    void ResetMaterialColor() {
        foreach (var tex in GetComponentsInChildren<UITexture>()) {
            tex.color = Color.white;
        }
        foreach (var spr in GetComponentsInChildren<UISprite>()) {
            spr.color = Color.white;
        }
    }

    /// <summary>
    /// NGUI sends OnClick to the object whose collider was tapped. The popup is built from the data
    /// held by the thumbnail that matches _curItemCategory.
    /// </summary>
    void OnClick() {
        PopUpUiData popUpUiData = null;

        //   Create pop up uidata.
        //If material is kaizin card.
        if (_curItemCategory == ItemCategory.KaizinCard) {
            // The root UI's current scene id is handed to the card detail popup along with the
            // card data shown in the thumbnail.
            var sceneUiId = GetRootUiCtrl()._curSceneUiId;
            popUpUiData = new KaizinCardDetailInfoUiData(sceneUiId, _kaizinCardItemUiCtrl._kaizinCardDataCv, null, false, true);
        } else if (_curItemCategory == ItemCategory.NormalItem) {
            var buttonDatas = new List<BtData>();
            buttonDatas.Add(new BtData("close", null));
            // The inventory button takes the player to the inventory scene.
            buttonDatas.Add(new BtData("menu_pop_up_ui_inventory", ClickMoveToInventoryCb));
            popUpUiData = new NormalItemSimpleInfoUiData(UiId.PopUpUi_NormalItemSimpleInfoUi, _NormalItemUiCtrl._normalItemCvData, buttonDatas);
            
        }

        // A category with no branch leaves popUpUiData null, so nothing is sent. Otherwise the
        // popup is queued through CvEventMgr rather than opened here.
        if (popUpUiData != null) {
            CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(activateQueuedPopUpUiEventArgs);
        }
    }
    
    void ClickMoveToInventoryCb() {
        // Moves to InventorySceneUi, passing Inventory_KaizinCardUi as its scene data, and sends
        // the event with this slot as the sender.
        var invSceneUiData = new InventorySceneUiData(UiId.Inventory_KaizinCardUi);
        var move0EventArgs = new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, invSceneUiData, null);
        CvEventMgr.SendMoveUiEvent(this, move0EventArgs);
    }
}
