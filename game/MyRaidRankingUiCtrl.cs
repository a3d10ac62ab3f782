/*
 * Fills the player's own row on the raid screen. Leader thumbnail, level and name come from the
 * client's own data, while rank and points come from the MyRankingStatus passed in.
 * RaidSceneUiCtrl calls Init before it first calls UpdateUi, and calls UpdateUi again on every
 * raid data refresh. The remaining overrides only call the base.
 */
using static Entity;
using UnityEngine;

/// <summary>
/// 自分のレイドランキングを表示するノード.
/// </summary>
public class MyRaidRankingUiCtrl : UiCtrl
{
    // Inspector向け.
    public PrefabSlot _LeaderThumbUiPs;
    private LeaderThumbUiCtrl _leaderThumbUiCtrl;

    public UILabel _lvLb;
    public UILabel _playerNameLb;
    public UILabel _totalRankingLb;
    public UILabel _raidRankingPtLb;

    //---------------------------------------------------------------------
    // UiCtrl.
    //---------------------------------------------------------------------
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        // The guard ensures the thumbnail controller is looked up only on the first Init.
        if (_leaderThumbUiCtrl == null)
        {
            _leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
        }
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
    }

    /// <summary>
    /// 終了処理.
    /// </summary>
    public override void Uninit()
    {
        base.Uninit();
    }
    
    /// <summary>
    /// 有効化.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
    }

    /// <summary>
    /// 表示更新.
    /// </summary>
    public void UpdateUi(MyRankingStatus status)
    {
        // とりあえずクライアント持ってるデータを表示. //
        var leaderDataCv = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
        _leaderThumbUiCtrl.UpdateUi(leaderDataCv._leaderId, leaderDataCv._costumeId, (int)leaderDataCv._agitId, leaderDataCv._countryCode);
        _lvLb.text = CapDbMgr.GetCap("lv", ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel());
        _playerNameLb.text = ClCvCommonInterface.Instance._clCtrl.GetPlayerName();
        string ranking = null;

        // worldRanking is zero-based, so 0 is shown as rank 1 and 4 as rank 5. A negative value
        // shows the do_not_chanllenge caption instead of a rank.
        if (status.worldRanking >= 0)
        {
            ranking = CapDbMgr.GetCap("rank", status.worldRanking + 1);
        }
        else
        {
            ranking = CapDbMgr.GetCap("do_not_chanllenge");
        }
        _totalRankingLb.text = ranking;
        // The score is passed unchanged to the point caption.
        _raidRankingPtLb.text = CapDbMgr.GetCap("point", status.score);
    }

    /// <summary>
    /// 無効化.
    /// </summary>
    public override void Deactivate()
    {
        base.Deactivate();
    }

    /// <summary>
    /// ノードをリセットします.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
    }
}
