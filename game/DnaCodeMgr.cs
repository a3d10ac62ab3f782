/*
 * Keeps the player's DNA sets in a dictionary keyed by set database id, each a DnaSetClData of
 * seven piece slots, and tracks which set is active. Full lists arrive through UpdateDnaSetList.
 * Per-piece changes arrive through UpdateUnifiedChanged, which resolves each change to a set and
 * passes it to UpdateUcDnaCode. The active set id is resolved lazily from SaveMgr and written back
 * whenever it changes. Separately, an int array counts draws made by CalcAcquirableDnaCode in the
 * current mission, and Init must allocate it before InitFromSaveData, IncDnaCodeByMissionEvent or
 * ResetDnaCodeCountList touch it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Entity;

public class DnaCodeMgr
{
    private int[] _aquiredDnaCountListInCurMission;

    private Dictionary<int, DnaSetClData> _dnaSetClDataDic = new Dictionary<int, DnaSetClData>();
    private int _activatedDnaSetDbId = -1;

    public DnaCodeMgr()
    {
    }

    /// <summary>
    /// Allocates the per-mission tally with as many counters as the DnaCodeCountByMissionEvent
    /// constant gives. The save data argument is not read here.
    /// </summary>
    public void Init(InGameSaveData inGameSaveData = null)
    {
        //このミッションイベントで増加したDNA情報
        _aquiredDnaCountListInCurMission = new int[ClientLogicConst._data.DnaCodeCountByMissionEvent];
    }

    public void InitFromSaveData(InGameSaveData inGameSaveData)
    {
        // Copies saved values index by index up to the shorter of the two lengths. Extra saved
        // entries are ignored, and positions the save lacks keep their current values.
        if ((inGameSaveData != null) && (inGameSaveData._dnaCodeDbIdList != null))
        {
            for (int i = 0; i < _aquiredDnaCountListInCurMission.Length; i++)
            {
                if (i < inGameSaveData._dnaCodeDbIdList.Count)
                {
                    _aquiredDnaCountListInCurMission[i] = inGameSaveData._dnaCodeDbIdList[i];
                }
            }
        }
    }

    public int GetActivatedDnaSetDbId()
    {
        // The id is resolved only while it is still -1, so once cached it skips the save lookup.
        if (_activatedDnaSetDbId == -1)
        {
            int savedActivatedDnaSetDbId = SaveMgr.LoadActivatedDnaSetDbId();
            // A saved id is adopted only if that set is currently held. Otherwise the field stays
            // -1 and the lookup repeats on the next call.
            if (savedActivatedDnaSetDbId != -1)
            {
                if (_dnaSetClDataDic.ContainsKey(savedActivatedDnaSetDbId))
                {
                    _activatedDnaSetDbId = savedActivatedDnaSetDbId;
                }
            }
            else
            {
                // With no saved id, the first set the dictionary enumerates becomes active.
                if (_dnaSetClDataDic.Count > 0)
                {
                    foreach (DnaSetClData item in _dnaSetClDataDic.Values)
                    {
                        _activatedDnaSetDbId = item._dnaSetDbId;
                        break;
                    }
                }
            }
        }

        return _activatedDnaSetDbId;
    }

    public void SetAactivatedDnaSetDbId(int dnaSetDbId)
    {
        // SaveMgr is written only when the id actually changes.
        if (_activatedDnaSetDbId != dnaSetDbId)
        {
            _activatedDnaSetDbId = dnaSetDbId;
            SaveMgr.SaveActivatedDnaSetDbId(dnaSetDbId);
        }
    }

    public void CalcRecentDnaSetDbId(int dnaPieceCompItemId)
    {
        int dnaSetDbId = DnaSetDbMgr.Instance.GetDnaSetDbId(dnaPieceCompItemId);
        SetAactivatedDnaSetDbId(dnaSetDbId);
    }

    public DnaSetCvData GetRecentDnaSetCvData()
    {
        DnaSetCvData dnaSetCvData = null;
        int activatedDnaSetDbId = GetActivatedDnaSetDbId();
        if ((activatedDnaSetDbId != -1) && (_dnaSetClDataDic.ContainsKey(activatedDnaSetDbId)))
        {
            // The array is fixed at seven entries, matching the slot count of each DnaSetClData.
            DnaCodeCvData[] dnaCodeCvDataArray = new DnaCodeCvData[7];
            DnaSetClData dnaSetClData = _dnaSetClDataDic[activatedDnaSetDbId];
            for (int i = 0; i < dnaSetClData._dnaCodeClDataArray.Length; i++)
            {
                DnaCodeClData dnaCodeClData = dnaSetClData._dnaCodeClDataArray[i];
                DnaCodeCvData dnaCodeCvData = dnaCodeClData.GetDnaCodeCvData();
                dnaCodeCvDataArray[i] = dnaCodeCvData;
            }
            dnaSetCvData = new DnaSetCvData(activatedDnaSetDbId, dnaCodeCvDataArray);
        }
        // Null when no set is active or the active id is not held.
        return dnaSetCvData;
    }

    public bool IsComplete(List<DnaPieceCntChanged> dnaPieces)
    {
        // Returns true unless some change has a delta of zero or more, so a null or empty list
        // counts as complete. For example, deltas -1 and -2 give true, while -1 and 0 give false.
        bool ret = true;

        if (dnaPieces != null)
        {
            foreach (DnaPieceCntChanged item in dnaPieces)
            {
                if (item.deltaCnt >= 0)
                {
                    ret = false;
                    break;
                }
            }
        }
        return ret;
    }

    public void UpdateDnaSetList(List<DnaSet> dnaSetList)
    {
        foreach (var dnaSet in dnaSetList)
        {
            int dnaSetDbId = DnaSetDbMgr.Instance.GetDnaSetDbId(dnaSet.compItemId);
            if (_dnaSetClDataDic.ContainsKey(dnaSetDbId))
            {
                DnaSetClData dnaSetClData = _dnaSetClDataDic[dnaSetDbId];
                // Each incoming set must carry at least seven pieces. Index i becomes the slot's
                // piece number.
                for (int i = 0; i < 7; i++)
                {
                    Entity.DnaPiece dnaCode = dnaSet.pieces[i];
                    int pieceNo = i;
                    dnaSetClData.UpdateDnaCode(dnaSetDbId, dnaSet.compItemId, pieceNo, dnaCode.pieceCnt, dnaCode.trapCnt);
                }
                _dnaSetClDataDic[dnaSetDbId] = dnaSetClData;

            }else{
                DnaSetClData dnaSetClData = new DnaSetClData();
                for (int i = 0; i < 7; i++)
                {
                    Entity.DnaPiece dnaCode = dnaSet.pieces[i];
                    int pieceNo = i;
                    dnaSetClData.UpdateDnaCode(dnaSetDbId, dnaSet.compItemId, pieceNo, dnaCode.pieceCnt, dnaCode.trapCnt);
                }
                _dnaSetClDataDic.Add(dnaSetDbId, dnaSetClData);
            }
        }
    }
    
    // UC差分更新(連合更新用)
    public void UpdateUcDnaCode(int dnaSetDbId, int dnaCodeDbId, DnaPieceCntChanged dnaChangeInfo)
    {
        var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetDbId);
        if (!_dnaSetClDataDic.ContainsKey(dnaSetDbData.id))
        {
            // A set seen for the first time has all seven slots bound and zeroed first. This way
            // the untouched pieces get their code ids and zero counts before the changed piece is
            // written.
            DnaSetClData dnaSetClData = new DnaSetClData();
            for (int i = 0; i < 7; i++)
            {
                dnaSetClData.UpdateDnaCode(dnaSetDbId, dnaSetDbData.itemDbId, i, 0, 0);
            }
            // The four-argument overload sets only the count, to finalCnt, and keeps the slot's
            // trap count and item def id.
            dnaSetClData.UpdateDnaCode(dnaSetDbId, dnaSetDbData.itemDbId, dnaChangeInfo.pieceNo, dnaChangeInfo.finalCnt);
            _dnaSetClDataDic.Add(dnaSetDbId, dnaSetClData);

            // A newly acquired set becomes the active one.
            SetAactivatedDnaSetDbId(dnaSetDbId);
        }
        else
        {
            DnaSetClData dnaSetClData = _dnaSetClDataDic[dnaSetDbData.id];
            dnaSetClData.UpdateDnaCode(dnaSetDbId, dnaSetDbData.itemDbId, dnaChangeInfo.pieceNo, dnaChangeInfo.finalCnt);
        }
    }

    public KaizinCardDataCv AddDnaCode(int dnaSetDbId, int dnaCodeDbId)
    {
        KaizinCardDataCv kaizinCardDataCv = null;
        var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetDbId);
        // The matching piece is incremented only when the set is already held. Otherwise nothing
        // changes and null is returned.
        if (_dnaSetClDataDic.ContainsKey(dnaSetDbData.id))
        {
            DnaSetClData dnaSetClData = _dnaSetClDataDic[dnaSetDbData.id];
            dnaSetClData.AddDnaCode(dnaCodeDbId);
            //新しく交配したので、弄ってないデータを入れる
            kaizinCardDataCv = new KaizinCardDataCv(0L, dnaSetDbData.itemDbId, false, (List<PartsSock>)null, 0, 0, 0, 0L, false, SupporterType.None, (List<long>)null, KaizinCardLockType.None);
        }
        return kaizinCardDataCv;
    }

    public void UpdateUnifiedChanged(List<DnaPieceCntChanged> dnaPieces)
    {
        if (dnaPieces != null)
        {
            foreach (DnaPieceCntChanged item in dnaPieces)
            {
                // The change names the completed item, which maps to its set. Its pieceNo then
                // indexes that set's code id list.
                var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbDataByItemDefId(item.compItemId);
                var dnaCodeDbId = dnaSetDbData.dnaCodeDbIdList[item.pieceNo];
                UpdateUcDnaCode(dnaSetDbData.id, dnaCodeDbId, item);
            }
        }
    }

    public int GetCurDnaCodeCount(int dnaSetDbId)
    {
        int curCollectedNum = 0;
        if (_dnaSetClDataDic.ContainsKey(dnaSetDbId))
        {
            DnaSetClData dnaSetClData = _dnaSetClDataDic[dnaSetDbId];
            // Counts distinct pieces owned, not copies. For example, counts 2,0,1,0,0,0,0 give 2.
            for (int i = 0; i < 7; i++)
            {
                DnaCodeClData dnaCodeClData = dnaSetClData._dnaCodeClDataArray[i];
                if (dnaCodeClData._dnaCodeCount >= 1)
                {
                    curCollectedNum++;
                }
            }
        }
        return curCollectedNum;
    }

    public int GetDnaCodeCount(int dnaCodeId){
        // Returns the count of the first slot with this code id across all sets, or 0 when no slot
        // matches.
        foreach (var dnaSetClData in _dnaSetClDataDic.Values)
        {
            foreach(var dnaCodeClData in dnaSetClData._dnaCodeClDataArray){
                if(dnaCodeId == dnaCodeClData._dnaCodeDbId){
                    return dnaCodeClData._dnaCodeCount;
                }
            }
        }
        return 0;
    }

    public int CalcAcquirableDnaCode(int dnaSetDbId, List<int> acquirableDnaIndexList)
    {
        // The list must not be empty. The mission tally is later incremented at this list
        // position, so the position must also be below the tally's length.
        int targetIndex = ClientCommonFunc.GetRandomInt(0, acquirableDnaIndexList.Count);
        int acquireDnaIndex = acquirableDnaIndexList[targetIndex];
        var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetDbId);
        // The list holds 1-based piece numbers, hence the -1. For example, list 2,5 with
        // targetIndex 1 picks piece 5 and reads dnaCodeDbIdList[4].
        int dnaCodeDbId = dnaSetDbData.dnaCodeDbIdList[acquireDnaIndex - 1];

        //ミッション中に獲得したDNA情報を集計してく
        IncDnaCodeByMissionEvent(targetIndex);

        return dnaCodeDbId;
    }

    //ミッションイベントで増加したDNA情報管理用
    private void IncDnaCodeByMissionEvent(int targetIndex)
    {
        // Throws IndexOutOfRangeException if targetIndex reaches the length set in Init.
        _aquiredDnaCountListInCurMission[targetIndex]++;
    }

    public void ResetDnaCodeCountList()
    {
        // Zeroes the array in place, so its length and any reference already handed out stay
        // valid.
        Array.Clear(_aquiredDnaCountListInCurMission, 0, _aquiredDnaCountListInCurMission.Length);
    }

    public int[] GetAquiredDnaCountListInCurMission()
    {
        // Returns the live array, so callers see later increments and resets.
        return _aquiredDnaCountListInCurMission;
    }

    public DnaCvData GetDnaCvData()
    {
        var ConvertedMyDnaSetList = new Dictionary<int, DnaSetCvData>();
        foreach (var dnaSetClData in _dnaSetClDataDic.Values)
        {
            var convertedDnaSetClData = dnaSetClData.GetDnaSetCvData();
            // Dictionary.Add throws if two held sets report the same set id.
            ConvertedMyDnaSetList.Add(dnaSetClData._dnaSetDbId, convertedDnaSetClData);
        }
        var dnaCvData = new DnaCvData(ConvertedMyDnaSetList);
        return dnaCvData;
    }

    public void AddTrap(int dnaSetDbId, int dnaCodeDbId)
    {
        // The indexer throws if the set is not held. A code id that matches no slot changes
        // nothing.
        DnaSetClData dnaSetClData = _dnaSetClDataDic[dnaSetDbId];
        dnaSetClData.AddTrap(dnaCodeDbId);
        _dnaSetClDataDic[dnaSetDbId] = dnaSetClData;
    }

    public Dictionary<int, DnaSetClData> GetDnaSetClDataDic()
    {
        // Returns the live dictionary, so changes made through it alter this manager's state.
        return _dnaSetClDataDic;
    }
}
