/*
 * Shows a weekly mission reward again in a popup: a title, a message, the reward icon, the reward
 * name with its count, and buttons that all close it. BattleMissionRewardAgainPopUpUiData supplies
 * the reward, button list, message and auto-close flag. Init must run before ActivateAndUpdateUi,
 * because Init fetches the icon controller from the prefab slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleMissionRewardAgainPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _TitleLb;
    public UILabel _RewardNameLb;
    public UILabel _AgainLb;
    public MsgBtCtrl _btCtrl;

    public PrefabSlot _RewardIconsUiPs;

    private RewardIconsUiCtrl _rewardIconsUiCtrl;

    private BattleMissionRewardAgainPopUpUiData _uiData;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_BattleMissionRewardAgainPopUpUi);
    }

    public override void Init()
    {
        base.Init();

        // The null check lets Init run again without fetching and initialising the icon controller
        // a second time.
        if (_rewardIconsUiCtrl == null)
        {
            _rewardIconsUiCtrl = _RewardIconsUiPs._go.GetComponent<RewardIconsUiCtrl>();
            _rewardIconsUiCtrl.Init();
        }
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as BattleMissionRewardAgainPopUpUiData;

        _TitleLb.text = CapDbMgr.GetCap("battle_mission_reward_title");
        _AgainLb.text = _uiData._rewardAgainMsg;

        // Deactivate and then UpdateAndActivate rebuild the buttons from the data list. Every
        // button gets Bt_ClickCb, so any button closes the popup.
        _btCtrl.Deactivate();
        _btCtrl.UpdateAndActivate(_uiData._btInitDataList, Bt_ClickCb);

        // 今週のミッション報酬の獲得
        RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(_uiData._rwQuantity.type);
        // name stays null when a DB-referencing reward has a type other than 2 or an item category
        // outside 0–2. In that case the label shows only the count text.
        string name = null;
        // DB-referencing rewards take their name from the referenced record. Other types use the
        // caption of the reward type record itself.
        if (rewardTypeDbData.isRefDb)
        {
            // The reward id is the record id in the item, card or parts table picked below.
            int refDbId = _uiData._rwQuantity.id;
            switch (_uiData._rwQuantity.type)
            {
                // Myアイテムの獲得の場合
                // MEMO:今の運営仕様ではバッチで記念日更新されるRewardはItemはありえない。
                // それはGS2の配布タイプに紐付けが出来ないため。
                case 2:
                    int categoryType = ClientCommonFunc.GetItemCategoryType(refDbId);
                    if (categoryType == 0) // 通常アイテムの獲得
                    {
                        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(refDbId);
                        name = CapDbMgr.GetCap(normalItemDbData.nameCapId);
                    }
                    else if (categoryType == 1) // 怪人カードの獲得
                    {
                        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(refDbId);
                        name = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
                    }
                    else if (categoryType == 2) // スロットパーツカードの獲得
                    {
                        PartsCardDataDb partsCardData = PartsCardDbMgr.Instance.GetPartsCardDataDb(refDbId);
                        name = CapDbMgr.GetCap(partsCardData.nameCapId);
                    }
                    break;
                default:

                    break;
            }
        }
        else
        {
            name = CapDbMgr.GetCap(rewardTypeDbData.nameCapId);
        }

        _rewardIconsUiCtrl.ActivateAndUpdateUi(_uiData._rwQuantity);
        // The name and the "owned_count_x" caption filled with cnt are joined with no separator.
        // For example, cnt 3 yields the name followed by that caption formatted with 3.
        _RewardNameLb.text = string.Format("{0}{1}", name, CapDbMgr.GetCap("owned_count_x", _uiData._rwQuantity.cnt));
    }

    private void Bt_ClickCb()
    {
        Deactivate();
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }
}

public class BattleMissionRewardAgainPopUpUiData : PopUpUiData
{
    /// <summary>
    /// Only the constructor sets this, so the reward cannot change after the data is built.
    /// </summary>
    public Entity.RewardQuantity _rwQuantity { get; private set; }

    public string _rewardAgainMsg;

    public List<BtData> _btInitDataList = new List<BtData>();

    public BattleMissionRewardAgainPopUpUiData(Entity.RewardQuantity rwQuantity, List<BtData> btInitDataList, string rewardAgainMsg, bool isCloseAfterDelayTime)
		: base(UiId.PopUpUi_BattleMissionRewardAgainPopUpUi, isCloseAfterDelayTime)
	{
		_rwQuantity = rwQuantity;

        // The entries are copied into this object's own list, so later changes to the caller's
        // list do not change the buttons. A null list leaves no buttons.
        _btInitDataList.Clear();

        if (btInitDataList != null)
        {
            _btInitDataList.AddRange(btInitDataList);
        }

        _rewardAgainMsg = rewardAgainMsg;
	}
}
