/*
 * Event raid result pop-up. It sets the result caption from the result type and shows the acquired
 * coins at once. Money, max damage and reward exp count up on digit boards. Card ids from the
 * reward are passed to the acquired Kaizin and parts card list controllers. A click during any
 * count jumps all three counting boards to their final values. A click once all have ended closes
 * the pop-up, if IsPossibleToClick allows it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventRaidBattleResultUiCtrl : PopUpUiCtrl
{
    public UILabel _ResultLb;

    public SfxDigitBoard _AcquiredCoinSdb;
    public SfxDigitBoard _CalcedMoneySdb;
    public SfxDigitBoard _MaxDamageSdb;
    public SfxDigitBoard _RewardExpSdb;
    public AcquiredKaizinCardListCtrl _acquiredKaizinCardListCtrl;
    public AcquiredPartsCardListCtrl _acquiredPartsCardListCtrl;

    EventRaidBattleResultUiData _raidBattleResultUiData;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_EventRaidBattleResultUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _raidBattleResultUiData = uiData as EventRaidBattleResultUiData;
        UpdateUi(_raidBattleResultUiData);
    }

    public void UpdateUi(EventRaidBattleResultUiData raidBattleResultUiData)
    {
        string key = string.Empty;
        EventRaidBattleResultData eventBattleResultData = raidBattleResultUiData._raidBattleResultData;
        // Any result type other than these three leaves the key empty, and the empty key is what
        // GetCap receives.
        switch (eventBattleResultData._resultType)
        {
            case BattleResultType.Win:
                key = "acd_battle_win";
                break;
            case BattleResultType.Lose:
                key = "acd_battle_lose";
                break;
            case BattleResultType.Draw:
                key = "acd_battle_draw";
                break;
        }
        _ResultLb.text = CapDbMgr.GetCap(key);

        BattleRewardData battleRewardData = eventBattleResultData._battleRewardData;
        // Coins are set without winding, so OnClick does not wait on this board.
        _AcquiredCoinSdb.SetNumber(battleRewardData._coin);
        // Money winds with the configured timeout. The damage and exp boards below use the smart
        // winding variant instead.
        _CalcedMoneySdb.SetNumberWinding(eventBattleResultData._rewardMoney, ClientViewConst._setting._moneyWindingTimeOut);
        _MaxDamageSdb.SetNumberWindingSmart(eventBattleResultData._maxDamage, 0.1f, 3f);
        _RewardExpSdb.SetNumberWindingSmart(eventBattleResultData._rewardExp, 0.1f, 3f);

        List<CardDataCv> kaizinCardList = new List<CardDataCv>();
        // Both id lists must be non-null, since foreach over a null list throws. Each Kaizin id
        // becomes a CardDataCv of type KaizinCard.
        foreach (int kaizinCardId in battleRewardData._kaizinCardIdList)
        {
            kaizinCardList.Add(new CardDataCv(CardType.KaizinCard, kaizinCardId));
        }

        // Parts ids are copied into a new list, so the list controller does not hold the reward
        // data's own list.
        List<int> partsCardIdList = new List<int>();
        foreach (int partsCardId in battleRewardData._partsCardIdList)
        {
            partsCardIdList.Add(partsCardId);
        }

        _acquiredKaizinCardListCtrl.UpdateUi(kaizinCardList);
        _acquiredPartsCardListCtrl.UpdateUi(partsCardIdList);
    }

    private void OnClick()
    {
        // Only the three winding boards are checked. The coin board was set directly and needs no
        // check.
        if (_CalcedMoneySdb.isEndWinding == true && _MaxDamageSdb.isEndWinding == true && _RewardExpSdb.isEndWinding == true)
        {
            if (IsPossibleToClick() == true)
            {                
                Deactivate();
            }
        }
        else
        {
            // Each board has winding turned off before its final value is set. This is the same
            // order BattleResultUi uses for its skip.
            EventRaidBattleResultData raidBattleResultData = _raidBattleResultUiData._raidBattleResultData;
            _CalcedMoneySdb.windingMode = false;
            _CalcedMoneySdb.SetNumber(raidBattleResultData._rewardMoney);
            _MaxDamageSdb.windingMode = false;
            _MaxDamageSdb.SetNumber(raidBattleResultData._maxDamage);
            _RewardExpSdb.windingMode = false;
            _RewardExpSdb.SetNumber(raidBattleResultData._rewardExp);
        }
    }
}
