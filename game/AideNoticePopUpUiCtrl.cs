/*
 * Shows an aide notice popup for the current leader's KaizinType, with a randomly picked voice
 * line and caption chosen by the flags in AideNoticePopUpUiCtrlData. ActivateAndUpdateUi reads the
 * leader data, looks up its KaizinType and calls UpdateUi. UpdateUi caches the aide DB entry in
 * dbData, and HandleIllustClick reuses that cache, so it needs UpdateUi to have run first. Screen
 * taps and the escape key close the popup.
 */
using UnityEngine;

public class AideNoticePopUpUiCtrl : PopUpUiCtrl
{
    #region Serialize variables
    public UITexture _PortraitTx;
    public UILabel _AideNameLb;
    public UILabel _MsgLb;
    #endregion

    #region Private variables
    private LeaderDataCv _leaderDataCv;
    /// <summary>
    /// Aide DB entry cached by UpdateUi and read again by HandleIllustClick.
    /// </summary>
    private AideDbData dbData;
    #endregion

    #region Public functions
    private AideNoticePopUpUiCtrlData _uiData;

    public AideNoticePopUpUiCtrl() : base() { }

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_AideNoticePopUpUi);
    }

    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi (uiData, deactivateCb);

        _uiData = uiData as AideNoticePopUpUiCtrlData;
        _leaderDataCv = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();

        // The aide is chosen from the current leader's DB entry.
        LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(_leaderDataCv._leaderId);
        UpdateUi(leaderDbData.kaizinType, _uiData);
    }

    public void UpdateUi(KaizinType kaizinType,AideNoticePopUpUiCtrlData uiData)
    {
        dbData = AideDbMgr.Instance.GetAideDataDb(kaizinType);
        SpriteLoader.LoadSprite(_PortraitTx, dbData.illustPath);
        _AideNameLb.text = CapDbMgr.GetCap(dbData.nameCapId);

        // Flags are checked in a fixed priority: stolen DNA code, first connect, event reward,
        // notice, and otherwise the re-login lines. Only the first true flag is used.
        if (uiData._isStolenDnaCode)
        {
            // Random.Range with int arguments excludes the maximum, so with three entries the
            // index is 0, 1 or 2. Each list used here needs at least one entry, since Range(0, 0)
            // returns 0.
            int stealRandomCount = Random.Range(0, dbData.stealDna.Count);
            ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.stealDna[stealRandomCount].soundDbId);
            _MsgLb.text = CapDbMgr.GetCap(dbData.stealDna[stealRandomCount].capDbId);
            ClientViewConst._soundMgrCtrl.PlayEffectSound("battle_badbuff");
        }
        else if (uiData._isFirstConnect)
        {
            int oneLoginRandomCount = Random.Range(0, dbData.oneDayLogin.Count);
            ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.oneDayLogin[oneLoginRandomCount].soundDbId);
            _MsgLb.text = CapDbMgr.GetCap(dbData.oneDayLogin[oneLoginRandomCount].capDbId);
        }
        else if (uiData._isExistEventReward)
        {
            int eventRewardRandomCount = Random.Range(0, dbData.existEventGift.Count);
            // Event gift lines may have no voice. The voice plays only when the sound id is
            // non-empty, while the caption is always set.
            if (dbData.existEventGift[eventRewardRandomCount].soundDbId != string.Empty)
            {
                ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.existEventGift[eventRewardRandomCount].soundDbId);
            }
            _MsgLb.text = CapDbMgr.GetCap(dbData.existEventGift[eventRewardRandomCount].capDbId);
        }
        else if(uiData._isNotice)
        {
            // A notice shows an illustration-click line, using the dbData just assigned above.
            HandleIllustClick();
        }
        else
        {
            int randomCount = Random.Range(0,dbData.reLogin.Count);
            ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.reLogin[randomCount].soundDbId);

            _MsgLb.text = CapDbMgr.GetCap(dbData.reLogin[randomCount].capDbId);
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();
    }

    public void HandleIllustClick()
    {
        int illustRandomCount = Random.Range(0, dbData.illustClick.Count);
        ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.illustClick[illustRandomCount].soundDbId);

        _MsgLb.text = CapDbMgr.GetCap(dbData.illustClick[illustRandomCount].capDbId);
    }

    public void HandleScreenClick()
    {
        Deactivate();
    }

    #endregion
}
