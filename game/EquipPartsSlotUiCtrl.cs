/*
 * Shows one equipment-parts socket slot. ActivateAndUpdateUi stores the socket state passed in by
 * the owner and then redraws. UpdateUi reads the part's training limit and the slot's category
 * from the databases. It then picks one of three looks: the socketed card's thumbnail, an empty
 * marker, or a lock marker. Optional labels show training progress and the socketed amount against
 * the card's matching stat.
 */
using UnityEngine;

public class EquipPartsSlotUiCtrl : UiCtrl
{
    public PrefabSlot _PartsCardThumbUiPs;

    private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

    public UISprite _partsCategorySp;
    public GameObject _emptySp;
    public GameObject _lockUi;
    public UILabel _trainingPercentLb;
    public UILabel _statLb;

    private PartsSockCv _partsSockCv;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // The thumbnail controller comes from the prefab slot's instance, so Init must run before
        // any update that activates or deactivates it.
        _partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
        _partsCardThumbUiCtrl.Init();
    }

    /// <summary>
    /// The socket is stored first because UpdateUi reads it; calling the public UpdateUi before
    /// this leaves it with no socket to read.
    /// </summary>
    public virtual void ActivateAndUpdateUi(int slotIdx, int equipPartsDbId, PartsSockCv partsSockCv)
    {
        _partsSockCv = partsSockCv;

        Activate();
        UpdateUi(slotIdx, equipPartsDbId);
    }

    public void UpdateUi(int slotIdx, int equipPartsDbId)
    {

        var equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(equipPartsDbId);
        var partsCategoryId = EquipPartsDbMgr.GetPartsCategoryId(equipPartsDbId, slotIdx);
        var partsCategoryDataDb = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(partsCategoryId);

        bool isMax = false;
        // The slot counts as maxed once its experience reaches the part's training limit, e.g. 200
        // against a limit of 200, or more.
        if (_partsSockCv._exp >= equipPartsDataDb.maxTrainingExp)
        {
            isMax = true;
        }

        var trainingPercent = RbMath.GetPercentF(_partsSockCv._exp, equipPartsDataDb.maxTrainingExp);
        int statPercent = 0;
        int maxStat = 0;

        PartsCategory partsCategory = PartsCategory.InvalidCat;
        // With no amount socketed, the stat value and its percent stay 0 and the category stays
        // invalid.
        if (_partsSockCv._amt > 0)
        {
            var partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_partsSockCv._id);
            partsCategory = PartsCategoryDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);
            // Each category measures the amount against a different card stat; any other category
            // leaves maxStat at 0.
            if (partsCategory == PartsCategory.Weapon)
            {
                maxStat = partsCardDataDb.offensePower;
            }
            else if (partsCategory == PartsCategory.Armor)
            {
                maxStat = partsCardDataDb.defensePower;
            }
            else if (partsCategory == PartsCategory.Accessory)
            {
                maxStat = partsCardDataDb.tacticalPoint;
            }
            else
            {
                // Do Nothing
            }

            statPercent = RbMath.GetPercent(_partsSockCv._amt, maxStat);
        }

        // Both markers are cleared first so that only the branch below can turn one back on.
        _emptySp.SetActive(false);
        _lockUi.SetActive(false);
        // Maxed with a card present shows that card's thumbnail. Maxed with id -1 shows the
        // category icon and the empty marker. Not maxed shows the icon and the lock marker.
        if (isMax && _partsSockCv._id != -1)
        {
            _partsCategorySp.gameObject.SetActive(false);
            _partsCardThumbUiCtrl.ActivateAndUpdateUi(_partsSockCv._id);
        }
        else
        {
            _partsCategorySp.gameObject.SetActive(true);
            _partsCategorySp.spriteName = partsCategoryDataDb.thumbIconSpName;
            if (isMax)
            {
                _partsCardThumbUiCtrl.Deactivate();
                _emptySp.SetActive(true);
            }
            else
            {
                _partsCardThumbUiCtrl.Deactivate();
                _lockUi.SetActive(true);
            }
        }

        // Either label may be left unassigned on the prefab, so each one is filled only when
        // present.
        if (_trainingPercentLb != null)
        {
            // F1 keeps one decimal, so a progress value of 25 becomes "25.0" before it goes into
            // the percent caption.
            var str = string.Format("{0:F1}", trainingPercent);
            _trainingPercentLb.text = CapDbMgr.GetCap("percent", str);
        }

        if (_statLb != null)
        {
            _statLb.text = CapDbMgr.GetCap("value_and_percent", _partsSockCv._amt, statPercent);
        }
    }
}
