/*
 * Confirms a strike battle against a chosen target. It shows the DNA code, the target leader's
 * type, portrait, name and level, the target's base illustration, and thumbnails of its cards.
 * Confirming closes this popup and opens a battle mode selection popup; when that reports success,
 * the deck cost is checked and a battle entry request is sent with the stored ids and target data.
 * The response either leads to an error popup or hands the target and the returned battle data to
 * the caller's confirm callback. Init must run before UpdateUi, because the thumbnail controller
 * list is built there.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

public class StrikeConfirmUiCtrl : PopUpUiCtrl
{
    public UITexture _kaizinDnaCodeIconTx;
    public GameObject _kaizinDnaCodeNameLb;
    public UITexture _leaderPortraitTx;
    public UITexture _agitPortraitTx;
    public GameObject _leaderKaizinCardTypeSp;
    public GameObject _leaderName;
    public GameObject _leaderLv;

    public PrefabSlot[] _KaizinCardThumbUiPsList;
    /// <summary>
    /// One controller per slot, in the same order as _KaizinCardThumbUiPsList, built in Init.
    /// </summary>
    private List<KaizinCardThumbUiCtrl> _kaizinCardThumbUiCtrlList;

    /// <summary>
    /// Filled only from a successful entry response and then passed straight to the confirm
    /// callback.
    /// </summary>
    private PvpBattleUiData _pvpBattleUiData;
    private StrikeConfirmPopUpUiData _strikeConfirmPopUpUiData;

    public override void Init()
    {
        base.Init();

        _kaizinCardThumbUiCtrlList = new List<KaizinCardThumbUiCtrl>();
        foreach (PrefabSlot ps in _KaizinCardThumbUiPsList)
        {
            _kaizinCardThumbUiCtrlList.Add(ps._go.GetComponent<KaizinCardThumbUiCtrl>());
        }
    }

	public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi (uiData, deactivateCb);
        this._strikeConfirmPopUpUiData = uiData as StrikeConfirmPopUpUiData;
        UpdateUi(this._strikeConfirmPopUpUiData);
	}

    public void UpdateUi(StrikeConfirmPopUpUiData uiData)
    {
        //DNAコード
        DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(uiData._dnaCodeDbId);
        SpriteLoader.LoadSprite(this._kaizinDnaCodeIconTx, dnaCodeDbData.iconPath);
        this._kaizinDnaCodeNameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(dnaCodeDbData.nameCapId);

        //リーダー情報
        LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(uiData._pvpTargetDetailData._kaizinType);
        KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderDbData.kaizinTypeId);
        // The leader type sprite is shown only when a type record is found; otherwise it is hidden
        // instead of keeping an earlier sprite.
        if (kaizinTypeDataDb != null)
        {
            NGUITools.SetActive(_leaderKaizinCardTypeSp, true);

            _leaderKaizinCardTypeSp.GetComponent<UISprite>().spriteName = kaizinTypeDataDb.imageSpName;
        }
        else
        {
            NGUITools.SetActive(_leaderKaizinCardTypeSp, false);
        }

        // The portrait comes from the target's costume, looked up together with the leader's id.
        CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(uiData._pvpTargetDetailData._costumeId, leaderDbData.id);
        SpriteLoader.LoadSprite(this._leaderPortraitTx, costumeDbData.illustPath);

        //アジトカードイラスト
        AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb(uiData._pvpTargetDetailData._agitDbId);
        
        SpriteLoader.LoadSprite(this._agitPortraitTx, agitDbData.illustPath);

        this._leaderName.GetComponent<UILabel>().text = uiData._pvpTargetDetailData._name;
        this._leaderLv.GetComponent<UILabel>().text = uiData._pvpTargetDetailData._lv.ToString();

        // Slots past the end of the target's card list are deactivated. With five slots and three
        // cards, slots 0 to 2 show cards and slots 3 and 4 are hidden.
        for (int i = 0; i < this._kaizinCardThumbUiCtrlList.Count; i++ )
        {
            KaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = this._kaizinCardThumbUiCtrlList[i];
            if (i < uiData._pvpTargetDetailData._kaizinCardList.Count)
            {
                Entity.KaizinCard kaizinCard = uiData._pvpTargetDetailData._kaizinCardList[i];
                kaizinCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCard.itemId);
            }
            else
            {
                kaizinCardThumbUiCtrl.Deactivate();
            }
        }
    }

    /// <summary>
    /// Escape runs the base handling and then closes the popup, the same as the cancel button.
    /// </summary>
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();
    }

	/// <summary>
	/// Moves to the shop scene on its item page, with the potion category view selected.
	/// </summary>
	private void BuyItemCb()
	{
		ShopSceneUiData shopUiData = new ShopSceneUiData(UiId.Shop_ItemUi, new ShopItemUiData(ShopItemCategoryView.PotionView));
	    
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopUiData));
	}

    public void HandleClickConfirmBt()
    {
        // This popup closes before the mode selection opens. The success callback still reads
        // _strikeConfirmPopUpUiData, which in this class is assigned only by ActivateAndUpdateUi.
        Deactivate();

        string desc = CapDbMgr.GetCap("dna_pvp");
        BattleModeSelectPopUpUiData battleModeSelectPopUpUiData = new BattleModeSelectPopUpUiData(desc,
                                                                                                  BattleModeSelectSuccessCb);
        CvEventMgr.SendActivatePopUpEvent(
            new CvEventMgr.ActivatePopUpEventArgs(battleModeSelectPopUpUiData));
    }

    private void BattleModeSelectSuccessCb()
    {
        // When the deck cost is exceeded, the queued message popup reports it and no entry request
        // is sent.
        if (ClCvCommonInterface.Instance._clCtrl.IsExceededDeckCost())
        {
            ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedDeckCost();

            Deactivate();
            return;
        }

        ClCvEventMgr.ReqEnterStrikeBattleEventArgs reqEventArgs
            = new ClCvEventMgr.ReqEnterStrikeBattleEventArgs(this._strikeConfirmPopUpUiData._dnaSetDbId,
                                                             this._strikeConfirmPopUpUiData._dnaCodeDbId,
                                                             this._strikeConfirmPopUpUiData._pvpTargetDetailData);
        // The response handler gets the response event args. An energy shortage closes every popup
        // and then shows the not-enough-energy popup for DNA battles; any other error shows the
        // error popup for that code. Only on success is the battle data kept and the confirm
        // callback run.
        ClCvEventMgr.SendReqEnterStrikeBattleEvent(this, reqEventArgs, delegate(System.EventArgs eventArgs)
        {
            ClCvEventMgr.ResEnterStrikeBattleEventArgs resEventArgs = eventArgs as ClCvEventMgr.ResEnterStrikeBattleEventArgs;
            if (resEventArgs._clientErrorCode != ClientErrorCode.Succeeded)
            {
                if (resEventArgs._clientErrorCode == ClientErrorCode.NotEnoughBattleEnergy)
                {
                    //エネルギー不足
                    CvEventMgr.DeactiveAllPopUpUiEvent(null);
                    ClientViewFunc.ActivateNotEnoughBePopUpUi(Entity.ContentType.DNABattle, null, false);
                }
                else
                {
                    ClientViewFunc.ActivateErrorPopUpUi(resEventArgs._clientErrorCode);
                }

                return;
            }

            this._pvpBattleUiData = resEventArgs._pvpBattleUiData;
            this._strikeConfirmPopUpUiData._confirmCb(this._strikeConfirmPopUpUiData._pvpTargetDetailData, this._pvpBattleUiData);
        });
    }

    public void HandleClickCancelBt()
    {
        Deactivate();
    }
}
