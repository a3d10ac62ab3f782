/*
 * Parent scene that creates and initializes four child scenes (mission, acd battle, boss battle
 * and raid battle) and hands them out by SceneId through GetScene. It also owns the per-run
 * managers for mission data, mission level, drop item level and sm mode. It turns a finished
 * mission's coins and exp into player money, exp and energy. Its save methods build a snapshot
 * from the mission scene and managers and write it to disk through SaveMgr. Auto-control requests
 * set the slot control type and are answered with a response event.
 */
using System.Collections.Generic;
using UnityEngine;
using static Entity;

public class InGameScene : Scene
{
    public MissionDataCl _missionDataCl { get; private set; }
    public MissionLvMgr _missionLvMgr { get; private set; }
    public MissionDropItemLvMgr _missionDropItemLvMgr { get; private set; }
    public SmModeMgr _smModeMgr { get; private set; }
    public MissionScene _missionScene {get; private set;}
    public AcdBattleScene _acdBattleScene {get; private set;}
    public BossBattleScene _bossBattleScene {get; private set;}
    public RaidBattleScene _raidBattleScene { get; private set; }
    public FriendInfo _friendInfo {get; private set;}
    public MissionRewardData _missionRewardData;
    /// <summary>
    /// Written here only by HandleReqActivateAutoControlEvent.
    /// </summary>
    public SlotMachControlType _slotMachControlType;

    public InGameScene(ClientLogic clientLogic)
        : base(clientLogic, SceneId.InGameScene)
    {
    }

    public override void Init()
    {
        base.Init();

        // Each child is initialized as soon as it is built, before the managers below exist, so a
        // child's Init reading them through this scene would get null.
        _missionScene = new MissionScene(_clientLogic, this);
        _missionScene.Init();
        
        _acdBattleScene = new AcdBattleScene(_clientLogic, this);
        _acdBattleScene.Init();
        
        _bossBattleScene = new BossBattleScene(_clientLogic, this);
        _bossBattleScene.Init();

        _raidBattleScene = new RaidBattleScene(_clientLogic, this);
        _raidBattleScene.Init(); 
        
        _missionDataCl = new MissionDataCl();
        _missionLvMgr = new MissionLvMgr();
        _missionDropItemLvMgr = new MissionDropItemLvMgr();
        _smModeMgr = new SmModeMgr(this);
    }

    public override void InitHandler()
    {
        base.InitHandler();

        // Plain assignment replaces any handler set earlier instead of adding another one.
        ClCvEventMgr.HandleReqActivateAutoControlEvent = HandleReqActivateAutoControlEvent;
    }

    public void AddRewardExpAndMoney(int rewardExp, long rewardMoney)
    {
        _missionRewardData._exp += rewardExp;
        _missionRewardData._money += rewardMoney;
    }

    public void ApplyMissionRewardData(MissionRewardData missionRewardData)
    {
        // ミッションレベル取得
        _missionDataCl.AddConquestValue(_missionLvMgr.GetMissionLv(), missionRewardData._conquestValue);
    }

    public void ApplyMissionRewardDataNew(MissionAcquiredItemData missionAcquiredItemData)
    {
        // ミッションレベル取得
        int missionLv = _missionLvMgr.GetMissionLv();

        // コインをお金に加算
        long earnMoney = missionAcquiredItemData.GetCalcedMoneyFromCoin(missionLv);
        _clientLogic._player.EarnMoney(earnMoney);

        // レベルを保存して、ミッション獲得EXP分加算して、増えたレベルを調べる
        int curLv = _clientLogic._player.GetCurLv();
        int rewardExp = missionAcquiredItemData.GetRewardExp();
        _clientLogic._player.AddExp(rewardExp);
        // Comparing levels before and after AddExp shows whether the exp caused a level-up. Energy
        // is refilled once, however many levels were gained.
        int plusedLv = _clientLogic._player.GetCurLv();

        // スタミナ回復
        if (plusedLv > curLv)
        {
            _clientLogic._player.RecoverAllEnergy();
        }
    }

    public void UpdateMissionId(int missionId)
    {
        _missionDataCl._id = missionId;
    }

    public override Scene GetScene(SceneId sceneId)
    {
        // Any other id returns null, including the id of this scene itself.
        Scene ret = null;
        if (sceneId == SceneId.MissionScene)
        {
            ret = _missionScene;
        }
        else if(sceneId == SceneId.AcdBattleScene)
        {
            ret = _acdBattleScene;
        }
        else if (sceneId == SceneId.BossBattleScene)
        {
            ret = _bossBattleScene;
        }
        else if (sceneId == SceneId.RaidBattleScene)
        {
            ret = _raidBattleScene;
        }
        return ret;
    }

    public void UpdateFriendInfo(FriendInfo friendInfo)
    {
        // The fields are copied into a new object, so later changes to the passed info do not
        // reach the stored one; null clears it.
        _friendInfo = null;
        if (friendInfo != null)
        {
            _friendInfo = new FriendInfo()
            {
                playerId = friendInfo.playerId,
                name = friendInfo.name,
                lv = friendInfo.lv,
                friendCnt = friendInfo.friendCnt,
                kaizinType = friendInfo.kaizinType,
                costumeId = friendInfo.costumeId,
                greeting = friendInfo.greeting,
                strikeRanking = friendInfo.strikeRanking,
                countryCode = friendInfo.countryCode,
            };
        }
    }

    public void SaveMission()
    {
        InGameSaveData inGameSaveData = MakeInGameSaveData();
        SaveMgr.SaveMission(inGameSaveData);
        // Every save path writes to disk at once rather than batching.
        SaveMgr.SaveToDisk();
    }

    public void SaveAcdBattle(int cmSlotPatternDbId, List<BattleKaizinCardData> opponentBattleKaizinCardDataList)
    {
        InGameSaveData inGameSaveData = MakeInGameSaveData();
        inGameSaveData._isAcdBattle = true;
        inGameSaveData._cmSlotPatternDbId = cmSlotPatternDbId;
        // The list is copied into a new one, so later changes to the caller's list do not alter
        // the snapshot, though the card objects are shared.
        inGameSaveData._opponentBattleKaizinCardDataList = new List<BattleKaizinCardData>();
        inGameSaveData._opponentBattleKaizinCardDataList.AddRange(opponentBattleKaizinCardDataList);
        // Both cm coin values come from the shared reward data at save time.
        inGameSaveData._cmResultCoin = _missionRewardData._cmResultCoin;
        inGameSaveData._cmPaneltyCoin = _missionRewardData._cmPaneltyCoin;
        SaveMgr.SaveMission(inGameSaveData);
        SaveMgr.SaveToDisk();
    }

    public void ClearSavedAcdBattle()
    {
        // The fresh snapshot already has the battle flag false and the opponent list null, so this
        // overwrites a saved acd battle with plain mission state.
        InGameSaveData inGameSaveData = MakeInGameSaveData();
        inGameSaveData._isAcdBattle = false;
        inGameSaveData._opponentBattleKaizinCardDataList = null;
        SaveMgr.SaveMission(inGameSaveData);
        SaveMgr.SaveToDisk();
    }

    /// <summary>
    /// Reads the mission scene's acquired items, spin count and maximum-mode state, and the
    /// client's dna code manager. Every list is newly allocated so the snapshot does not share the
    /// live lists.
    /// </summary>
    private InGameSaveData MakeInGameSaveData()
    {
        InGameSaveData inGameSaveData = new InGameSaveData();
        int missionLv = _missionLvMgr.GetMissionLv();
        inGameSaveData._missionLv = missionLv;
        inGameSaveData._coin = _missionScene._missionAcquiredItemData.GetCoin();
        // The conquest value is read at the same mission level that is stored above.
        inGameSaveData._conquestValue = _missionDataCl.GetCurConquestValue(missionLv);

        inGameSaveData._kaizinCardIdList = new List<int>();
        _missionScene._missionAcquiredItemData.GetKaizinCardIdList(inGameSaveData._kaizinCardIdList);

        inGameSaveData._partsCardIdList = new List<int>();
        _missionScene._missionAcquiredItemData.GetPartsCardIdList(inGameSaveData._partsCardIdList);

        inGameSaveData._accSpinCount = _missionScene._spinCountMgr.GetAccSpinCount();
        inGameSaveData._dnaCodeDbIdList = new List<int>();
        inGameSaveData._dnaCodeDbIdList.AddRange(_clientLogic._dnaCodeMgr.GetAquiredDnaCountListInCurMission());

        inGameSaveData._isAcdBattle = false;

        inGameSaveData._opponentBattleKaizinCardDataList = null;

        inGameSaveData._isMaximumMode = _missionScene._isMaximumMode;
        inGameSaveData._maximumModeComboCount = _missionScene._maximumModeComboCount;
        inGameSaveData._maximumModeSlotPatternIdList = new List<int>();
        inGameSaveData._maximumModeSlotPatternIdList.AddRange(_missionScene._maximumModeSlotPatternIdList);
        inGameSaveData._maximumModeCoin = _missionScene._maximumModeAcquiredItemData._coin;
        inGameSaveData._maximumModeKaizinCardDbIdList = new List<int>();
        foreach(CardDataCv cardDataCv in _missionScene._maximumModeAcquiredItemData._kaizinCardIdList)
        {
            inGameSaveData._maximumModeKaizinCardDbIdList.Add(cardDataCv._id);
        }
        inGameSaveData._maximumModePartsCardDbIdList = new List<int>();
        // Parts cards are reduced to their _id values in the same way as the kaizin cards above.
        foreach (CardDataCv cardDataCv in _missionScene._maximumModeAcquiredItemData._partsCardIdList)
        {
            inGameSaveData._maximumModePartsCardDbIdList.Add(cardDataCv._id);
        }

        return inGameSaveData;
    }

	/// <summary>
	/// カジノの自動操作の有効/無効を切り替える
	/// </summary>
	/// <remarks>
	/// ユーザーイベント処理からの直接の呼び出しは必ずrequestに対する応答として返すこと
	/// （reqActivateAutoControlからresActivateAutoControl）。
	/// 描画処理終了後に自動操作がオフオン切り替わる可能性があるので、直接の呼び出しでの操作切り替えはNG
	/// </remarks>
    private void HandleReqActivateAutoControlEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqActivateAutoControlEventArgs args = eventArgs as ClCvEventMgr.ReqActivateAutoControlEventArgs;

        if(args._isActive)
        {
            _slotMachControlType = SlotMachControlType.Auto;
        }
        else
        {
            _slotMachControlType = SlotMachControlType.Manual;
        }

        // The choice is persisted only when the request asks for it; otherwise it lasts only in
        // memory.
        if (args._isSave)
        {
        	SaveMgr.SaveAutoMode(_slotMachControlType);
        }

        // The reply carries the resulting control type and passes _isMsg through unchanged.
        ClCvEventMgr.SendResActivateAutoControlEvent(
            new ClCvEventMgr.ResActivateAutoControlEventArgs(_slotMachControlType, args._isMsg));
    }
}
