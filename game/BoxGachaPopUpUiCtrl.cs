/*
 * Shows a box gacha event using the box states reported by the client controller. The last boxes
 * in that list get a remaining-count label and gauge, and the rest show a target card panel when
 * they name a card. Some gacha ids also get box name captions. The pop-up shows a countdown to the
 * box reset time: activation starts a once-per-second timer that refreshes it, and Deactivate
 * stops that timer. A button click closes the pop-up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Entity;

public class BoxGachaPopUpUiCtrl : PopUpUiCtrl
{
    public MsgBtCtrl _btCtrl;
    public UILabel _remainDateTimeLb;

    public List<UILabel> _boxNameLbList;
    public List<string> _kzTypeBoxNameCapIdList;
    public List<UILabel> _boxCountLbList;
    public List<UISlider> _boxGageList;
    public List<PrefabSlot> _prefabSlot;

    private DateTime _endTime;
    private BoxGachaPopUpUiData _uiData;

    private Dictionary<int, UILabel> _boxCountLbDic = new Dictionary<int, UILabel>();
    private Dictionary<int, UISlider> _boxGageDic = new Dictionary<int, UISlider>();

    private TimeSpan _remainingTime = TimeSpan.Zero;

    void Awake()
    {

    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as BoxGachaPopUpUiData;

        _btCtrl.UpdateAndActivate(_uiData._btInitDataList, Bt_ClickCb);

        UpdateUi();
        // HandleTimeInterval is invoked by name immediately and then every second, until
        // CancelInvoke in Deactivate.
        InvokeRepeating("HandleTimeInterval", 0.0f, 1.0f);
    }

    public void UpdateUi()
    {
        int gachaId = _uiData._gachaId;
        List<GachaBoxStat> gachaBoxStat = ClCvCommonInterface.Instance._clCtrl.GetBoxGachaEventInfo(gachaId);
        InitBoxGageDic(gachaBoxStat);
        InitBoxCountLbDic(gachaBoxStat);
        for (int i = 0; i < gachaBoxStat.Count; i++)
        {
            // The remaining count is box size minus draws. A size-10 box with 3 draws shows 7/10
            // and a gauge of 0.7.
            int curCount = gachaBoxStat[i].size - gachaBoxStat[i].draws;
            // A box with a gauge entry shows its count and gauge. The other boxes show the target
            // card, if they have one.
            bool isUsedBoxGage = GetBoxGage(i);
            if (isUsedBoxGage)
            {
                _boxCountLbDic[i].text = CapDbMgr.GetCap("string_slash_string_no_space", curCount, gachaBoxStat[i].size);
                _boxGageDic[i].sliderValue = (float)curCount / (float)gachaBoxStat[i].size;
            }
            else
            {
                if (gachaBoxStat[i].cardId != SpecialValueId.NONE)
                {
                    // Passes this pop-up so that the card panel can close it when its thumbnail is
                    // clicked.
                    IUiInitData uiInitData = new BoxGachaTargetCardUiInitData(this);
                    _prefabSlot[i]._go.GetComponent<BoxGachaTargetCardUiCtrl>().Init(uiInitData);
                    // The card counts as obtained once every item in its box has been drawn.
                    bool isGet = (gachaBoxStat[i].draws == gachaBoxStat[i].size);
                    _prefabSlot[i]._go.GetComponent<BoxGachaTargetCardUiCtrl>().ActivateAndUpdateUi(gachaBoxStat[i].cardId, isGet);
                }
            }

        }
        // Gacha ids 3, 4 and 5 get type-named box captions; other ids keep the labels' existing
        // text.
        if (_uiData._gachaId == 3 || _uiData._gachaId == 4 || _uiData._gachaId == 5)
        {
            UpdateKaizinTypeBoxName(gachaBoxStat);
        }
        _remainDateTimeLb.text = CapDbMgr.GetCap("ranking_pvp_open_time");
        long resetTime = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(gachaId).resetTime;
        _endTime = CommonFunc.ConvertServerTimeStampToDateTime(resetTime);

        UpdateRemainingTimeUi();
    }

    private void InitBoxGageDic(List<GachaBoxStat> gachaBoxStat)
    {
        int cnt = 0;
        // Pairs the last _boxGageList.Count boxes with the gauges in order. With 5 boxes and 2
        // gauges, startId is 3, so box 3 gets gauge 0 and box 4 gets gauge 1.
        int startId = gachaBoxStat.Count - _boxGageList.Count;
        for (int i = 0; i < gachaBoxStat.Count; i++)
        {
            if (i >= startId)
            {
                _boxGageDic.Add(i, _boxGageList[cnt]);
                cnt++;
            }

        }
    }

    private void InitBoxCountLbDic(List<GachaBoxStat> gachaBoxStat)
    {
        int cnt = 0;
        // Uses the same tail alignment as InitBoxGageDic. UpdateUi reads this dictionary for every
        // box that has a gauge, so both lists must have the same length.
        int startId = gachaBoxStat.Count - _boxCountLbList.Count;
        for (int i = 0; i < gachaBoxStat.Count; i++)
        {
            if (i >= startId)
            {
                _boxCountLbDic.Add(i, _boxCountLbList[cnt]);
                cnt++;
            }

        }
    }

    private bool GetBoxGage(int id)
    {
        bool isGet = false;

        if (_boxGageDic.ContainsKey(id))
        {
            isGet = true;
        }
        else
        {
            isGet = false;
        }

        return isGet;
    }

    private void UpdateBoxName(List<GachaBoxStat> gachaBoxStat)
    {
        int boxNameLbCount = _boxNameLbList.Count;

        for (int i = 0; i < gachaBoxStat.Count; i++)
        {
            if (gachaBoxStat[i].cardId != SpecialValueId.NONE && boxNameLbCount > i)
            {
                KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(gachaBoxStat[i].cardId);
                string nameCapId = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
                _boxNameLbList[i].text = nameCapId;
            }
        }
    }

    private void UpdateKaizinTypeBoxName(List<GachaBoxStat> gachaBoxStat)
    {
        int boxNameLbCount = _boxNameLbList.Count;

        for (int i = 0; i < gachaBoxStat.Count; i++)
        {
            // Each box up to the label count gets the caption from _kzTypeBoxNameCapIdList at the
            // same index, filled with the type name that matches the gacha id.
            if (boxNameLbCount > i)
            {
                string boxName = string.Empty;
                if (_uiData._gachaId == 3)
                {
                    boxName = CapDbMgr.GetCap(_kzTypeBoxNameCapIdList[i], CapDbMgr.GetCap("kaizinTypeSuper"));
                }
                else if (_uiData._gachaId == 4)
                {
                    boxName = CapDbMgr.GetCap(_kzTypeBoxNameCapIdList[i], CapDbMgr.GetCap("kaizinTypeMech"));
                }
                else if (_uiData._gachaId == 5)
                {
                    boxName = CapDbMgr.GetCap(_kzTypeBoxNameCapIdList[i], CapDbMgr.GetCap("kaizinTypeOccult"));
                }
                _boxNameLbList[i].text = boxName;
            }
        }

    }

    public override void Deactivate()
    {
        base.Deactivate();
        CancelInvoke("HandleTimeInterval");
    }

    private void UpdateRemainingTimeUi()
    {
        var nowTime = TimeMgr.GetCurServerDateTime();
        // After the end time, _remainingTime is not updated, so the label keeps the last computed
        // value, or zero if none was computed.
        if (_endTime > nowTime)
        {
            _remainingTime = _endTime.Subtract(nowTime);
        }
        _remainDateTimeLb.text = CapDbMgr.GetCap("ranking_pvp_remain_time", _remainingTime.Days, _remainingTime.Hours, _remainingTime.Minutes, _remainingTime.Seconds);
    }

    public void HandleTimeInterval()
    {
        UpdateRemainingTimeUi();
    }


    private void Bt_ClickCb()
    {
        Deactivate();
    }

}
