/*
 * Fills a weekly mission reward window with five reward captions. Only the steal caption takes a
 * value: value5 of the dungeon reward record found by the mission id. ActivateAndUpdateUi shows
 * the window and then fills it, while UpdateUi alone refreshes a window already shown.
 */
using UnityEngine;

/// <summary>
/// 今週のミッション報酬情報ウィンドウ
/// </summary>
public class BattleMissionRewardInfoUiCtrl : UiCtrl
{
    public UILabel _SpecialRewardLb;
    public UILabel _NormalRewardLb;
    public UILabel _EvadeRewardLb;
    public UILabel _RecoveryRewardLb;
    public UILabel _StealRewardLb;

    public void ActivateAndUpdateUi(int missionDbId)
    {
        Activate();

        UpdateUi(missionDbId);
    }

    public void UpdateUi(int missionDbId)
    {
        DungenRewardDbData dungenRewardDbData = DungeonRewardDbMgr.Instance.GetDungenRewardDbData(missionDbId);

        int value = dungenRewardDbData.value5;

        _SpecialRewardLb.text = CapDbMgr.GetCap("battle_mission_reward_special");
        _NormalRewardLb.text = CapDbMgr.GetCap("battle_mission_reward_normal");
        _EvadeRewardLb.text = CapDbMgr.GetCap("battle_mission_reward_evade");
        _RecoveryRewardLb.text = CapDbMgr.GetCap("battle_mission_reward_recovery");
        _StealRewardLb.text = CapDbMgr.GetCap("battle_mission_reward_steal", value);
    }
}
