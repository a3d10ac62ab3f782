/*
 * Shows the material card for an equip parts operation together with two toggles, one for spending
 * the card's required DNA code and one for a stat protector drink. UpdateUi fills in the card, DNA
 * name, icon and owned counts, and it resets the drink toggle. Each toggle click rewrites its
 * label and asks the owning KaizinCardEquipPartsUiCtrl to refresh. IsUseDna and IsUseStatProtector
 * expose the toggle states.
 */
using UnityEngine;

/// <summary>
/// 合成素材選択モーダルウィンドウ画面コントローラ.
/// </summary>
public class EquipPartsMaterialItemsUiCtrl : UiCtrl
{
    //-------------------------------------------------------------------------
    // public fields.

    public AcquiredPartsCardListItemUiCtrl _partsCardItemUiCtrl; // パーツカードアイテムUIコントローラ.

    public UILabel _partsCardNameLb;		// パーツカード名.
    public UILabel _dnaCodeNameLb;		// DNA名.
    public UILabel _dnaCountLb;			// DNA所持数.
    public UITexture _dnaIconTx;			// DNAアイコン.
    public UICheckbox _useDnaBt;			// DNA使用Bt.
    public UILabel _useDnaLb;				// DNA使用Lb.
    public UILabel _normalItemCountLb;	// 通常アイテム所持数.
    public UICheckbox _useStatProtectorBt;
    public UILabel _useStatProtectorLb;	// ステータス保護ドリンク使用Lb.
    public PrefabSlot _NormalItemThumbUiPs;

    //-------------------------------------------------------------------------
    // private fields.

    private NormalItemThumbUiCtrl _normalItemThumbUiCtrl;
    /// <summary>
    /// Set in Init; both click handlers need it to reach the owner screen.
    /// </summary>
    private EquipPartsMaterialItemsUiInitData _uiData;

    //-------------------------------------------------------------------------
    // public methods.

    /// <summary>
    /// 初期化処理を行う。
    /// </summary>
    /// <param name="initData">IUiInitData情報</param>
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // _NormalItemThumbUiPs must already hold an object with a NormalItemThumbUiCtrl when Init
        // runs.
        _normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();

        _uiData = initData as EquipPartsMaterialItemsUiInitData;
    }

    /// <summary>
    /// Ctrlがアクティブであるべきか.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
    }


    /// <summary>
    /// 改神カード情報を設定
    /// </summary>
    public void UpdateUi(PartsCardDataCv partsCardDataCv)
    {
        // A null card hides the DNA icon and toggle and shows placeholder text instead.
        if (partsCardDataCv != null)
        {
            _partsCardItemUiCtrl.Init();
            _partsCardItemUiCtrl.ActivateAndUpdateUi(partsCardDataCv._id);

            PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCardDataCv._id);
            // Name, icon and owned count are all looked up through the card's reqDnaCodeId, so
            // they refer to the same code.
            DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(partsCardDataDb.reqDnaCodeId);
            int dnaCount = ClCvCommonInterface.Instance._clCtrl.GetDnaCodeCount(partsCardDataDb.reqDnaCodeId);
            _dnaIconTx.gameObject.SetActive(true);
            _useDnaBt.gameObject.SetActive(true);
            SpriteLoader.LoadSprite(_dnaIconTx, dnaCodeDbData.iconPath);
            // y[必要ナノコード.
            _dnaCodeNameLb.text = CapDbMgr.GetCap(dnaCodeDbData.nameCapId);
            // x.
            _dnaCountLb.text = dnaCount.ToString();
            // The DNA toggle works only when at least one code is owned; with none it is also
            // unchecked, so IsUseDna then reports false.
            if (dnaCount > 0)
            {
                _useDnaBt.enabled = true;
            }
            else
            {
                _useDnaBt.isChecked = false;
                _useDnaBt.enabled = false;
            }
            UpdateUseDnaLb();
            UpdateUseStatProtectorLb();
        }
        else
        {
            _partsCardItemUiCtrl.Deactivate();
            _partsCardNameLb.text = string.Empty;
            // x[所持数].
            _dnaCountLb.text = 0.ToString();
            _dnaCodeNameLb.text = CapDbMgr.GetCap("catalyst_dna");
            _dnaIconTx.gameObject.SetActive(false);
            _useDnaBt.gameObject.SetActive(false);
        }

        // x[所持数].
        // 通常用のステータス保護ドリンク.
        int normalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(2);
        // The drink count is read for normal item 2, whatever card is shown.
        _normalItemCountLb.text = normalItemCount.ToString();

        // Every UpdateUi call clears the drink selection.
        _useStatProtectorBt.isChecked = false;

        _normalItemThumbUiCtrl.ActivateAndUpdateUi(2);
    }

    /// <summary>
    /// DnaのLbを設定.
    /// </summary>
    private void UpdateUseDnaLb()
    {
        if (_useDnaBt.isChecked == true)
        {
            _useDnaLb.text = CapDbMgr.GetCap("use_str");
        }
        else
        {
            _useDnaLb.text = CapDbMgr.GetCap("unuse_str");
        }
    }

    /// <summary>
    /// DNA使用中か.
    /// </summary>
    /// <returns>使用中ならtrue.</returns>
    public bool IsUseDna()
    {
        return _useDnaBt.isChecked;
    }

    /// <summary>
    /// ステータス保護ドリンク使用中か.
    /// </summary>
    public bool IsUseStatProtector()
    {
        return _useStatProtectorBt.isChecked;
    }

    /// <summary>
    /// ステータス保護ドリンクのLbを設定.
    /// </summary>
    private void UpdateUseStatProtectorLb()
    {
        if (_useStatProtectorBt.isChecked == true)
        {
            _useStatProtectorLb.text = CapDbMgr.GetCap("use_str");

            // Checking the drink with none owned undoes the check and opens the shortage popup,
            // passing BuyItemCb as its callback to refresh the count.
            int normalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(2);
            if (normalItemCount <= 0)
            {
                _useStatProtectorBt.isChecked = false;
                ClientViewFunc.ActivateNotEnoughStatProtectorPopUpUi(Entity.ContentType.Equip, BuyItemCb);
            }
        }
        else
        {
            _useStatProtectorLb.text = CapDbMgr.GetCap("unuse_str");
        }
    }

    private void BuyItemCb()
    {
        // Rereads the owned drink count so the label reflects a purchase.
        int normalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(2);
        _normalItemCountLb.text = normalItemCount.ToString();
    }

    //-------------------------------------------------------------------------
    // private methods.

    /// <summary>
    /// DNA使用ボタンのクリックイベントハンドラ.
    /// </summary>
    public void HancleClickUseDnaBt()
    {
        // The label is updated before the owner screen is asked to refresh its own info.
        UpdateUseDnaLb();
        _uiData._ownedUiCtrl.UpdateDnaAndExpRecoderInfoUi();
    }

    /// <summary>
    /// ステータス保護ドリンク使用ボタンのクリックイベントハンドラ.
    /// </summary>
    public void HancleClickUseStatProtectorBt()
    {
        // The label step may uncheck the drink first, so the owner refreshes with the corrected
        // state.
        UpdateUseStatProtectorLb();
        _uiData._ownedUiCtrl.UpdateDnaAndExpRecoderInfoUi();
    }
}
