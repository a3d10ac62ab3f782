/*
 * Shows a single reward with a message. It resolves a reward type and id from the popup data, then
 * shows the matching thumbnail, or a plain icon for other types, together with the reward's name
 * caption. Init caches the five thumbnail controllers, and ActivateAndUpdateUi hides all of them
 * and the icon before turning on the one that applies. Closing, whether through the confirm button
 * or otherwise, runs the data's callback once.
 */
using UnityEngine;
using static Entity;

public class TutorialRewardConfirmUiCtrl : PopUpUiCtrl
{
	public UITexture _rewardIconTx;
	public SimpleButtonCtrl _confirmBt;
	public UILabel _msgLb;
	public UILabel _rewardNameLb;

	private TutorialRewardConfirmPopUpUiData _uiData;

	public PrefabSlot _KaizinCardThumbUiPs;
    private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;

	public PrefabSlot _PartsCardThumbUiPs;
	private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;
	
	public PrefabSlot _NormalItemThumbUiPs;
	private NormalItemThumbUiCtrl _normalItemThumbUiCtrl;

	public PrefabSlot _CostumeThumbUiPs;
	private CostumeThumbUiCtrl _costumeThumbUiCtrl;
	
	public PrefabSlot _AgitThumbUiPs;
	private AgitThumbUiCtrl _agitThumbUiCtrl;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_TutorialRewardConfirmUi);
    }

    /// <summary>
    /// Each controller is fetched only while its cache is null, so repeated Init calls reuse the
    /// first lookup.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (_kaizinCardThumbUiCtrl == null)
        {
            _kaizinCardThumbUiCtrl = this._KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
        }
		
		if (_partsCardThumbUiCtrl == null)
		{
			_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
		}
		
		if (_normalItemThumbUiCtrl == null)
		{
			_normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
		}
		
		if (_costumeThumbUiCtrl == null)
		{
			_costumeThumbUiCtrl = _CostumeThumbUiPs._go.GetComponent<CostumeThumbUiCtrl>();
		}
		
		if (_agitThumbUiCtrl == null)
		{
			_agitThumbUiCtrl = _AgitThumbUiPs._go.GetComponent<AgitThumbUiCtrl>();
		}
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as TutorialRewardConfirmPopUpUiData;

        // Everything is hidden first so that a thumbnail from an earlier activation doesn't stay
        // visible.
        this._kaizinCardThumbUiCtrl.Deactivate();
        this._partsCardThumbUiCtrl.Deactivate();
        this._normalItemThumbUiCtrl.Deactivate();
        this._agitThumbUiCtrl.Deactivate();
        this._costumeThumbUiCtrl.Deactivate();

        NGUITools.SetActive(this._rewardIconTx.gameObject, false);
        int rewardId = 0;
        int rewardType = 0;
        string cap = null;

        // Types other than the two listed leave rewardType at 0, which falls to the default icon
        // branch.
        switch (this._uiData._rewardConfirmUiType)
        {
            case RewardConfirmUiType.TutorialReward:
			TutorialRewardDbData tutorialRewardDbData = TutorialRewardDbMgr.Instance.GetTutorialDataDb(_uiData._tutorialDataDbId);

			rewardId = tutorialRewardDbData.rewardId;
			rewardType = tutorialRewardDbData.rewardType;
                break;

            case RewardConfirmUiType.CompleteBattleMissionRepeatReward:
                rewardId = this._uiData._tutorialDataDbId;
                rewardType = 2;
                break;
        }

        switch (rewardType)
        {
			//---------
			// 通常アイテム or Kaizinカードのサムネイル表示
			//---------
            case 2:
				// Categories 0, 1 and 2 pick the normal item, card or parts thumbnail; any other
				// category shows no thumbnail and leaves the name null.
				int itemCategoryType = ClientCommonFunc.GetItemCategoryType(rewardId);
				if (itemCategoryType == 0)
				{
					NormalItemDbData eItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(rewardId);
					_normalItemThumbUiCtrl.ActivateAndUpdateUi(rewardId);
					cap = CapDbMgr.GetCap(eItemDbData.nameCapId);
				}
				else if (itemCategoryType == 1)
				{
					KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(rewardId);
					_kaizinCardThumbUiCtrl.ActivateAndUpdateUi(rewardId);
					cap = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
				}
				else if (itemCategoryType == 2)
				{
					PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(rewardId);
					_partsCardThumbUiCtrl.ActivateAndUpdateUi(rewardId);
					cap = CapDbMgr.GetCap(partsCardDataDb.nameCapId);
				}
                break;

			//---------
			// 衣装のサムネイル表示
			//---------
			case 3:
				// The costume is looked up for the current player's leader, not a leader taken
				// from the data.
				LeaderDataCv leaderDataCv = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
				
				CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(rewardId, leaderDataCv._leaderId);
				_costumeThumbUiCtrl.ActivateAndUpdateUi(rewardId, leaderDataCv._leaderId);
				cap = CapDbMgr.GetCap(costumeDbData.nameCapId);
				break;
			//---------
			// アジトのサムネイル表示
			//---------
			case 4:
				AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb(rewardId);
				_agitThumbUiCtrl.ActivateAndUpdateUi(rewardId);
				cap = CapDbMgr.GetCap(agitDbData.nameCapId);
				break;
			//---------
			// エイドKaizinカードのサムネイル表示
			//---------
			case 21:
				int leaderId = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv()._leaderId;
				AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb(leaderId);

				// Here rewardId is an index into the current leader's aide card list; an index
				// outside the list shows nothing and leaves the name null.
				if(0 <= rewardId && rewardId < aideDbData.aideKaizinCardList.Count)
				{
					int kaizinCardDbId = (int)aideDbData.aideKaizinCardList[rewardId];
					KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
					_kaizinCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDbId);
					cap = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
				}
				break;
            //---------
			// その他の報酬（Ec等）はアイコンを表示
			//---------
            default:
                // The name caption comes back from the same call that returns the icon path,
                // through the out parameter.
                string iconPath = ClientViewFunc.GetRewardIconPath(rewardType, rewardId, out cap);
				
				NGUITools.SetActive(this._rewardIconTx.gameObject, true);
                SpriteLoader.LoadSprite(this._rewardIconTx, iconPath);
                break;
        }
        
        this._msgLb.text = this._uiData._msg;
        this._rewardNameLb.text = cap;
    }

    public override void DefaultButtonHandler(UiCtrl sender)
    {
        // Only the confirm button closes the popup; other senders are ignored.
        if (sender.Equals(_confirmBt))
        {
            Deactivate();
        }
    }

    public override void Deactivate()
    {
        if (this._uiData != null)
        {
            // The callback is cleared after it runs, so a second Deactivate call doesn't run it
            // again.
            if (this._uiData._cb != null)
            {
                this._uiData._cb();
                this._uiData._cb = null;
            }
        }

        base.Deactivate();
    }
}
