/*
 * Shows one strike target: leader thumbnail, name, level, friend count, and one card thumbnail per
 * Inspector slot. Init caches the slot controllers, and UpdateUi stores the target data and
 * redraws. The strike button, through StrikeBtCtrl, sends the click-strike event with the data
 * stored by the last UpdateUi.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrikeTargetUiCtrl : UiCtrl
{
    // Inspector向け.
    public PrefabSlot _LeaderThumbUiPs;
    private LeaderThumbUiCtrl _leaderThumbUiCtrl;

    public GameObject _lvLb;
    public GameObject _nameLb;
    public UILabel _GuildNameLb;
    public UILabel _FriendCountLb;

    public PrefabSlot[] _KaizinCardThumbUiPsList;
    private List<KaizinCardThumbUiCtrl> _kaizinCardThumbUiCtrlList;

    //データ.
    private StrikeTargetDataCv _strikeTargetDataCv;

    //---------------------------------------------------------------------
    // UiCtrl.
    //---------------------------------------------------------------------
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        // The leader thumbnail is looked up only once, but the card thumbnail list is rebuilt on
        // every Init.
        if (_leaderThumbUiCtrl == null)
        {
            _leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
        }

        _kaizinCardThumbUiCtrlList = new List<KaizinCardThumbUiCtrl>();
        foreach (var kaizinCardThumbUiPs in _KaizinCardThumbUiPsList)
        {
            _kaizinCardThumbUiCtrlList.Add(kaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>());
        }
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
    }

    //---------------------------------------------------------------------
    // Publicメソッド.
    //---------------------------------------------------------------------
    public void ActivateAndUpdateUi(StrikeTargetDataCv strikeTargetDataCv)
    {
        Activate();
        UpdateUi(strikeTargetDataCv);
    }

    /// <summary>
    /// データの更新と表示更新を行います.
    /// </summary>
    public void UpdateUi(StrikeTargetDataCv strikeTargetDataCv)
    {
        // データ更新.
        _strikeTargetDataCv = strikeTargetDataCv;

        // 表示更新.
        var leader = LeaderDbMgr.Instance.GetLeaderDbData(strikeTargetDataCv._kaizinType);
        // The leader database entry is found by the target's _kaizinType, and that entry's id is
        // what the thumbnail shows.
        _leaderThumbUiCtrl.UpdateUi(leader.id, strikeTargetDataCv._costumeDbId, strikeTargetDataCv._agitId, strikeTargetDataCv._countryCode);

        // _nameLb and _lvLb are plain GameObjects, so each must carry a UILabel component.
        _nameLb.GetComponent<UILabel>().text = _strikeTargetDataCv._name;
        // The guild name is always cleared.
        _GuildNameLb.text = string.Empty;
        // The current and maximum friend counts are passed to the string_slash_string caption.
        _FriendCountLb.text = CapDbMgr.GetCap("string_slash_string", _strikeTargetDataCv._curFriendCount, _strikeTargetDataCv._maxFriendCount);
        _lvLb.GetComponent<UILabel>().text = CapDbMgr.GetCap("lv", _strikeTargetDataCv._lv);

        for (int index = 0; index < _kaizinCardThumbUiCtrlList.Count; index++)
        {
            var kaizinCardThumbUiCtrl = _kaizinCardThumbUiCtrlList[index];
            // Slots past the card list are deactivated. For example, 2 cards and 3 slots leave
            // slot 2 hidden.
            if (index < _strikeTargetDataCv._kaizinCardDbIdList.Count)
            {
                var kaizinCardDbId = _strikeTargetDataCv._kaizinCardDbIdList[index];
                kaizinCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDbId);
            }
            else
            {
                kaizinCardThumbUiCtrl.Deactivate();
            }
        }
    }

    //---------------------------------------------------------------------
    // 誘導ハンドラ.
    //---------------------------------------------------------------------
    public void HandleClickStrikeBt()
    {
        // Sends the target data stored by the last UpdateUi.
        CvEventMgr.SendClickStrikeBtEvent(new CvEventMgr.ClickStrikeBtEventArgs(_strikeTargetDataCv));
    }
}
