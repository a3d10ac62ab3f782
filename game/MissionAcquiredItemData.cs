/*
 * Tracks what the player holds during one mission run: a coin balance with its value before the
 * last change, kaizin and parts card id lists, and dna code counts. Init seeds the balance from a
 * save snapshot when resuming, or otherwise from the mission table's required coin. Battle rewards
 * and maximum-mode results are then merged in, and GetCalcedMoneyFromCoin converts the final
 * balance at the level's exchange rate. Reset empties everything but keeps the mission id.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionAcquiredItemData
{
    private int _missionId;
    private long _coin;
    /// <summary>
    /// Holds the balance from just before the latest AddCoin, ConsumeCoin or merge; Init leaves it
    /// unchanged and Reset sets it to zero.
    /// </summary>
    public long _prevCoin { get; private set; }
    public List<int> _kaizinCardIdList = new List<int>();
    public List<int> _partsCardIdList = new List<int>();
    public Dictionary<int, int> _dnaCodeCountDic = new Dictionary<int, int>();
    
    /// <summary>
    /// ミッション データの初期化
    /// </summary>
    public void Init(int missionId, InGameSaveData inGameSaveData = null)
    {
        _missionId = missionId;

        // When resuming, the restored ids are appended to the current lists, so a second Init
        // without Reset repeats them; dna counts are not restored.
        if (inGameSaveData != null)
        {
            _coin = inGameSaveData._coin;

            if (inGameSaveData._kaizinCardIdList != null)
            {
                foreach (int id in inGameSaveData._kaizinCardIdList)
                {
                    _kaizinCardIdList.Add(id);
                }
            }

            if (inGameSaveData._partsCardIdList != null)
            {
                foreach (int id in inGameSaveData._partsCardIdList)
                {
                    _partsCardIdList.Add(id);
                }
            }
        }
        else
        {
            // Looked up before the tutorial check because both the tutorial default case and the
            // normal path use reqCoin.
            MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);
            bool isTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
            if (isTutorial)
            {
                // The listed tutorial missions start with fixed coin amounts; any other mission
                // during the tutorial uses the table value.
                switch (missionId)
                {
                    case 1101001:
                        _coin = 10;
                        break;
                    case 1101002:
                        _coin = 12;
                        break;
                    case 1101003:
                        _coin = 13;
                        break;
                    case 1101004:
                        _coin = 12;
                        break;
                    default:
                        _coin = missionDbData.reqCoin;
                        break;
                }
            }
            else
            {
                _coin = missionDbData.reqCoin;
            }
        }
    }

    public void ApplyBattleRewardData(BattleRewardData battleRewardData)
    {
        // A battle reward can be negative, so the balance is floored at zero: holding 5 and
        // receiving -8 gives 0, with _prevCoin left at 5.
        _prevCoin = _coin;

        _coin += battleRewardData._coin;
        if (_coin < 0)
        {
            _coin = 0;
        }

        // カード情報を更新
        List<int> kaizinCardIdList = new List<int>();
        battleRewardData.GetKaizinCardIdList(kaizinCardIdList);
        _kaizinCardIdList.AddRange(kaizinCardIdList);

        List<int> partsCardIdList = new List<int>();
        battleRewardData.GetPartsCardIdList(partsCardIdList);
        _partsCardIdList.AddRange(partsCardIdList);
    }

    /// <summary>
    /// Unlike battle rewards, this merge has no floor at zero.
    /// </summary>
    public void ApplyMaximumModeAcquiredItemData(MissionAcquiredItemData maximumModeAcquiredItemData)
    {
        // お金を更新
        long coin = maximumModeAcquiredItemData.GetCoin();
        _prevCoin = _coin;
        _coin += coin;

        List<int> kaizinCardIdList = new List<int>();
        maximumModeAcquiredItemData.GetKaizinCardIdList(kaizinCardIdList);
        AddKaizinCardList(kaizinCardIdList);

        List<int> partsCardIdList = new List<int>();
        maximumModeAcquiredItemData.GetPartsCardIdList(partsCardIdList);
        AddPartsCardList(partsCardIdList);
    }

    public long GetCoin()
    {
        return _coin;
    }

    public long GetCalcedMoneyFromCoin(int missionLv)
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        int exchangeRate = missionDbData.GetCalcExchangeRate(missionLv);
        // For example, 120 coins at a rate of 3 give 360 money.
        long money = _coin * exchangeRate;
        return money;
    }

    public void AddCoin(long coin)
    {
        _prevCoin = _coin;
        _coin += coin;
    }

    public void ConsumeCoin(long coin)
    {
        _prevCoin = _coin;
        // Consuming 10 while holding 4 leaves 0, not -6, and _prevCoin becomes 4.
        _coin -= coin;
        if (_coin < 0)
        {
            _coin = 0;
        }
    }

    public int GetKaizinCardCount()
    {
        return _kaizinCardIdList.Count;
    }

    /// <summary>
    /// Appends into the caller's list, keeping whatever it already holds, and never hands out the
    /// internal list.
    /// </summary>
    public void GetKaizinCardIdList(List<int> kaizinCardIdList)
    {
        kaizinCardIdList.AddRange(_kaizinCardIdList);
    }

    public void AddKaizinCard(int kaizinCardId)
    {
        _kaizinCardIdList.Add(kaizinCardId);
    }

    public void AddKaizinCardList(List<int> kaizinCardIdList)
    {
        _kaizinCardIdList.AddRange(kaizinCardIdList);
    }

    public int GetPartsCardCount()
    {
        return _partsCardIdList.Count;
    }

    public void GetPartsCardIdList(List<int> partsCardIdList)
    {
        partsCardIdList.AddRange(_partsCardIdList);
    }

    public void AddPartsCard(int partsCardId)
    {
        _partsCardIdList.Add(partsCardId);
    }

    public void AddPartsCardList(List<int> partsCardIdList)
    {
        _partsCardIdList.AddRange(partsCardIdList);
    }

    public void AddDnaCode(int dnaCodeDbId)
    {
        // Counts sightings per id: the first stores 1 and each later one adds 1.
        if (_dnaCodeCountDic.ContainsKey(dnaCodeDbId))
        {
            int dnaCodeCount = _dnaCodeCountDic[dnaCodeDbId];
            dnaCodeCount++;
            _dnaCodeCountDic[dnaCodeDbId] = dnaCodeCount;
        }
        else
        {
            _dnaCodeCountDic.Add(dnaCodeDbId, 1);
        }
    }

    public int GetRewardExp()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        return missionDbData.rewardExp;
    }
    
    public int GetMissionId()
    {
        return _missionId;
    }

    public void Reset()
    {
        // The mission id is kept, so GetCalcedMoneyFromCoin and GetRewardExp still read the same
        // table row after a reset.
        _prevCoin = 0;
        _coin = 0;
        _kaizinCardIdList.Clear();
        _partsCardIdList.Clear();
        _dnaCodeCountDic.Clear();
    }
}
