/*
 * Renders one mission row in a mission list and routes the player's actions from it. UpdateUi
 * reads the mission's DB record and the player's saved mission data. From these it sets the name,
 * description, icon, lock panel, repeat progress, clear styling and target card thumbs. It also
 * stores the row data that every later handler reads. Init must run before UpdateUi, because Awake
 * only sizes the thumb array and Init fills it. The enter button leads to
 * HandleClickEnterMissionBt. That method either checks energy for boss types or opens a
 * mode-select popup. Its enter requests get responses that move to the battle or mission UI.
 * Clicking the row itself offers to unlock a ticket-locked mission.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class MissionListItemUiCtrl : UiCtrl
{
    /// <summary>
    /// Set to -1 when the player has no saved data for the mission, otherwise to the saved level.
    /// The value is passed to the mode-select popup.
    /// </summary>
    private int _clearedMissionLv = -1;

    // リピートボーナス率100%
    private const int MaxRepeatProgressPercent = 100;

    public UISprite _missionBgGlossSp;
    public UISprite _missionBottomBgGlossSp;
    public UISprite _missionDescBgSp;
    public UISprite _missionMostActionTypeSp;
    public UILabel _missionNameLb;
    public UILabel _missionDescLb;
    public UILabel _targetCardTitleLb;
    public UITexture _missionIconTx;
    public UISprite _clearSp;
    // ミッション攻略済みアイコン
    public MissionModeClearUiCtrl _missionModeClearUiCtrl;
    public UILabel _RepeatProgressLb;

    public PrefabSlot[] _kaizinCardThumbUiPs;
    /// <summary>
    /// Index i shows the i-th entry of the mission's card list; entries stay null until Init.
    /// </summary>
    private MissionListCardThumbUiCtrl[] _kaizinCardThumbUiCtrls;
    public LockUiCtrl _LockUiCtrl;
    public GameObject _enterMissionBtGo;

    /// <summary>
    /// Set by UpdateUi. OnClick, the enter handlers and the unlock callback read its mission id, so
    /// they assume UpdateUi has already run.
    /// </summary>
    private MissionListItemUiData _missionListItemUiData;

    [SerializeField]
    //Expedition.TransitionSceneUiCtrl._indicateTransitionTargetの対策案を実装
    public SceneEventIndicatedTarget _indicateTarget_EnterMissionBt = null;

    private void Awake ()
    {
        this._missionModeClearUiCtrl.Init (this);
        // Only sizes the array to match the slots; Init later fetches each slot's component.
        this._kaizinCardThumbUiCtrls = new MissionListCardThumbUiCtrl[this._kaizinCardThumbUiPs.Length];
    }

    // Start()で呼ばれます。特に、コンポーネントのイベントハンドラ初期化はここで行います。
    protected override void StartUi ()
    {
        base.StartUi ();
    }

    //----------public define----------

    // 初期化　停止中の実行/再実行を行います
    // ここではイベントハンドラ登録等は行わず、初期化だけ。
    public override void Init (IUiInitData initData = null)
    {
        base.Init (initData);

        for (int i = 0; i < this._kaizinCardThumbUiPs.Length; i++) {
            // Assumes the prefab in every slot carries a MissionListCardThumbUiCtrl.
            this._kaizinCardThumbUiCtrls [i] = this._kaizinCardThumbUiPs [i]._go.GetComponent<MissionListCardThumbUiCtrl> ();
            this._kaizinCardThumbUiCtrls [i].Init ();
        }
    }
    // Init()でのイベントハンドラ登録処理
    protected override void InitEventHandler ()
    {
        base.InitEventHandler ();

    }
    // UninitEvenetHandler()でのイベントハンドラ登録解除
    protected override void UninitEventHandler ()
    {
        base.UninitEventHandler ();

    }

    // 初期アクティブにしてUI更新
    public void ActivateAndUpdateUi (MissionListItemUiData missionListItemUiData)
    {
        // 有効化
        this.Activate ();
        // 更新
        this.UpdateUi (missionListItemUiData);
        
        // Runs after UpdateUi and re-reads the DB record to get the mission type.
        this.UpdateIndicatedTargetButton (missionListItemUiData);
    }

    // UI 更新
    public void UpdateUi (MissionListItemUiData missionListItemUiData)
    {
        this._missionListItemUiData = missionListItemUiData;

        // The DB record drives the text, the icon, the card list, the lock requirements and the
        // repeat count used below.
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData (this._missionListItemUiData._missionDbId);
        this._missionNameLb.text = CapDbMgr.GetCap (missionDbData.nameCapId);
        this._missionDescLb.text = CapDbMgr.GetCap (missionDbData.descCapId);
        SpriteLoader.LoadSprite (this._missionIconTx, missionDbData.iconPath);

        // Hides the thumbs past the card list's end and returns how many leading thumbs to fill.
        int missionDbTargetCardsLength = this.AdjustTargetCardUi (missionDbData.cards);
        int progressPercent = 0;

        // Null means no saved data, which the else branch treats as not cleared.
        MissionData missionData = ClCvCommonInterface.Instance._clCtrl.GetMissionData (this._missionListItemUiData._missionDbId);
        // Computed before the thumbs are filled, because SetKaizinIconToTargetCardUi disables each
        // thumb's collider when the mission is locked.
        bool isLockMission = this.UpdateLockUi (missionDbData.unlockLevel, missionDbData.reqTickets);

        // クリア済み
        if (missionData != null) {
            this._clearedMissionLv = missionData._svData.lv;
            this._missionModeClearUiCtrl.ActivateAndUpdateUi (this._clearedMissionLv, this._missionListItemUiData._missionDbId);

            // タイムアタックミッションとリピートミッションが両方存在する場合のため、MissionDataのリピートの繰り返し回数は不使用。
            MissionDbData repeatingMissionDbData = MissionDbMgr.Instance.GetMissionDbData (this._missionListItemUiData._missionDbId);
            bool masteredRepeatMission = false;
            // Uses float division so partial progress survives. Example: repeat 3 of repeatCount 4
            // gives 0.75, floored to 75 percent. Repeat 5 of 4 gives 125, which is clamped to 100
            // and marked mastered.
            float repeatProgress = (float)missionData._svData.repeat / (float)repeatingMissionDbData.repeatCount;
            progressPercent = Mathf.FloorToInt (repeatProgress * 100);
            if (progressPercent >= MissionListItemUiCtrl.MaxRepeatProgressPercent) {
                progressPercent = MissionListItemUiCtrl.MaxRepeatProgressPercent;
                masteredRepeatMission = true;
            }

            // クリアの王冠
            NGUITools.SetActive (this._clearSp.gameObject, masteredRepeatMission);
            // クリア済みならば
            if (masteredRepeatMission || progressPercent == MissionListItemUiCtrl.MaxRepeatProgressPercent) {
                // クリア済みmission絵柄色
                this._missionIconTx.color = ClientViewConst._colorSetting._missionClearedIconColor;
                // At 100 percent the label is hidden instead of showing a number, and the row
                // takes the cleared colors.
                NGUITools.SetActive (this._RepeatProgressLb.gameObject, false);
                // クリア済み背景色
                this.UpdateClearedBgColor ();
            } else {
                // Below 100 percent the label shows the floored value through the percent caption.
                this._RepeatProgressLb.text = CapDbMgr.GetCap ("percent", new object[] { progressPercent });
            }

            // The saved card list is read in step with the DB list. A 0 entry marks a card not yet
            // acquired, which is drawn dimmed.
            this.SetKaizinIconToTargetCardUi (missionDbData.cards, missionData._svData.cards, missionDbTargetCardsLength, isLockMission);
        } else {
            //クリアしていなかったら0番目の要素は必ず存在する
            this.SetKaizinIconToTargetCardUi (missionDbData.cards, null, missionDbTargetCardsLength, isLockMission);
            // Reset to -1 because UpdateUi can run again on the same row. At -1 the clear display
            // dims every mode.
            this._clearedMissionLv = -1;

            this._missionModeClearUiCtrl.ActivateAndUpdateUi (-1, this._missionListItemUiData._missionDbId);

            // クリアの王冠
            NGUITools.SetActive (this._clearSp.gameObject, false);
            // An uncleared mission always shows 0 percent.
            this._RepeatProgressLb.text = CapDbMgr.GetCap ("percent", new object[] { 0 });
        }

        // もっとも一軍に入っている属性アイコンの表示
        this.SetMostActionTypeSp (missionDbData.cards);
    }

    // ロック UI更新
    private bool UpdateLockUi (int unlockLevel, int reqTickets)
    {
        // The leader level is checked first; the ticket lock applies only once it is met. Example:
        // unlockLevel 10 at player level 8 gives the leader-level message whatever the ticket
        // count.
        int playerLevel = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel ();
        string lockText = string.Empty;
        LockUiCtrl.LockMsgType lockType = LockUiCtrl.LockMsgType.LeaderLvMsgType;

        if (playerLevel < unlockLevel) {
            lockText = CapDbMgr.GetCap ("req_leader_lv", new object[] { unlockLevel });
        } else {
            bool isLocked = this.IsLockedByHirameki (reqTickets);
            // A reqTickets of 0 never locks. IsLockedByHirameki also returns false in that case,
            // so either test alone hides the lock panel.
            if (reqTickets == 0 || !isLocked) {
                // 隠しパネルは表示させない;
                this._LockUiCtrl.Deactivate ();
            } else {
                lockType = LockUiCtrl.LockMsgType.SecretTicketMsgType;
                lockText = CapDbMgr.GetCap ("unlock_condition_hirameki", new object[] { reqTickets });
            }
        }

        bool isLockMission = false;
        // A non-empty lock text is what marks the mission locked; the enter button is hidden when
        // locked and shown otherwise.
        if (lockText != string.Empty) {
            isLockMission = true;
            this._LockUiCtrl.ActivateAndUpdateUi (lockText, lockType);

            // ミッション選択ボタン無効
            this._enterMissionBtGo.SetActive (false);
        } else {
            this._enterMissionBtGo.SetActive (true);
        }

        return isLockMission;
    }

    private void UpdateClearedBgColor ()
    {
        // Applies the cleared palette to the backgrounds and labels. It is called only when the
        // repeat progress reaches 100 percent.
        this._missionBgGlossSp.color = ClientViewConst._colorSetting._missionClearedBgColor;
        this._missionBottomBgGlossSp.color = ClientViewConst._colorSetting._missionClearedBgColor;
        this._missionDescBgSp.color = ClientViewConst._colorSetting._missionClearedDescBgColor;

        this._missionNameLb.color = ClientViewConst._colorSetting._missionClearedFontColor;
        this._missionDescLb.color = ClientViewConst._colorSetting._missionClearedFontColor;
        this._targetCardTitleLb.color = ClientViewConst._colorSetting._missionClearedFontColor;
        this._RepeatProgressLb.color = ClientViewConst._colorSetting._missionClearedFontColor;
    }

    // 対象のカードでないならNGUITools.SetActive (false)。カードの数を返す
    private int AdjustTargetCardUi (List<int> missionDbTargetCards)
    {
        // A -1 entry ends the card list, so its index equals the number of real cards. Example:
        // [12, 7, -1, -1] gives index 2, so thumbs from index 2 upward are hidden and 2 is
        // returned.
        int index = missionDbTargetCards.FindIndex (tempDataId => {
            return (tempDataId == -1);
        });

        int length = 0;

        // 対象カードが存在しない場合のみ
        if (index != -1) {

            length = index;

            for (; index < this._kaizinCardThumbUiCtrls.Length; index++) {                
                MissionListCardThumbUiCtrl missionListCardThumbUiCtrl = this._kaizinCardThumbUiCtrls [index];
                NGUITools.SetActive (missionListCardThumbUiCtrl.gameObject, false);
            }
        } else {
            // With no -1 entry, the count is fixed at 4 and no thumb is hidden here.
            length = 4;
        }

        return length;
    }

    // 対象カード前から順にsetting
    private void SetKaizinIconToTargetCardUi (List<int> dbCards, List<int> acquiredCardIdList, int length, bool isLocked)
    {
        // Fills thumbs 0 to length-1 in order. Because length comes from AdjustTargetCardUi,
        // dbCards, and acquiredCardIdList when it is given, must each hold at least that many
        // entries.
        for (int i = 0; i < length; i++) {
            int kaizinCardDbId = dbCards [i];

            this._kaizinCardThumbUiCtrls [i].UpdateUi (kaizinCardDbId, isLocked);

            // Defaults to 0, so every card is dimmed when no saved list is passed.
            int targetCarId = 0;
            if (acquiredCardIdList != null) {
                targetCarId = acquiredCardIdList [i];
            }
            //未所持の時暗くする
            if (targetCarId == 0) {
                this._kaizinCardThumbUiCtrls [i].UpdateColor (ClientViewConst._colorSetting._misionLockedCardIconColor);
            }
        }
    }

    private void SetMostActionTypeSp (List<int> dbCards)
    {
        // 1位カードがnullでない場合
        if (dbCards != null && dbCards.Count > 0 && dbCards [0] != -1) {
            KaizinCardDbData cardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (dbCards [0]);

            //attackかdefense
            string methodName = null;
            //action1かaction2かaction3か
            string actionType = null;

            // 属性の情報取得。戻り値 nullの場合は属性では無い。
            ClientViewFunc.GetBuffActionInfo (cardDbData.buffActionType, ref methodName, ref actionType);

            // もっとも一軍に入っている属性ポインタの更新
            NGUITools.SetActive (this._missionMostActionTypeSp.gameObject, true);
            // The actionType string filled in by GetBuffActionInfo is used directly as the sprite
            // name.
            this._missionMostActionTypeSp.spriteName = actionType;
        } else {
            // もっとも一軍に入っている属性ポインタの更新
            NGUITools.SetActive (this._missionMostActionTypeSp.gameObject, false);
        }
    }

    private void UpdateIndicatedTargetButton(MissionListItemUiData missionListItemUiData)
    {
        if (this._indicateTarget_EnterMissionBt == null)
          return;

        int missionDbId = missionListItemUiData._missionDbId;

        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData (missionDbId);

        // Only boss missions get the tutorial target id and the registration; other types leave
        // the target untouched.
        if (missionDbData.missionType == MissionType.Boss)
        {
            this._indicateTarget_EnterMissionBt._targetId = SceneEventIndicatedTargetId.Indicate_Tuto_inven_boss_mission_start;
            RbSceneEventMgr._setting.RegisterTarget (this._indicateTarget_EnterMissionBt);
        }
    }

    /// <summary>
    /// ステージがひらめき石によって解放されているかどうか
    /// </summary>
    /// <returns><c>true</c>, if locked by hirameki, <c>false</c> otherwise.</returns>
    /// <param name="reqTickets">Req tickets.</param>
    private bool IsLockedByHirameki (int reqTickets)
    {
        bool isLocked = false;

        // Ticket counts of zero or less never count as locked and skip the client query.
        if (reqTickets > 0) {
            //解放されているかどうかだと、解放された直後だと判定できないので、解放されているかどうかの方で判別している。
            bool result = ClCvCommonInterface.Instance._clCtrl.LockedMission (this._missionListItemUiData._missionDbId);
            isLocked = result;
        }
        return isLocked;
    }


    /// <summary>
    /// Moves straight to the battle scene with the UI data carried in the response; no result type
    /// is checked here.
    /// </summary>
    private void HandleResEnterBossBattleEvent (EventArgs eventArgs)
    {
        ClCvEventMgr.ResEnterBossBattleEventArgs resEnterBossBattleEventArgs = eventArgs as ClCvEventMgr.ResEnterBossBattleEventArgs;

        CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs (UiId.BattleSceneUi, resEnterBossBattleEventArgs._bossBattleUiDataNew));
    }

    private void HandleResEnterMissionEvent (EventArgs eventArgs)
    {
        ClCvEventMgr.ResEnterMissionEventArgs resEnterMissionEventArgs = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;
        // On Success, the mission UI opens with the mission-select scene as its return target.
        // NotEnoughEnergy goes to the shared failure handler, whose retry re-runs the enter-button
        // flow. Any other result shows the max-energy message.
        if (resEnterMissionEventArgs._enterMissionType == EnterMissionResultType.Success) {
            CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs (UiId.MissionUi, new MissionUiData (resEnterMissionEventArgs._missionId, UiId.MissionSelectSceneUi));
            CvEventMgr.SendMoveUiEvent (this, moveUiEventArgs);
        } else if (resEnterMissionEventArgs._enterMissionType == EnterMissionResultType.NotEnoughEnergy) {
            CommonMethod.HandleEnterMissionFailed (resEnterMissionEventArgs, () => {
                this.HandleClickEnterMissionBt();
            });
        } else {
            string enterFailedMsg = CapDbMgr.GetCap ("NotEnough_Max_Energy");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi (enterFailedMsg);
        }
    }

    public void HandleClickEnterMissionBt ()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData (this._missionListItemUiData._missionDbId);
        // Boss and sub-boss missions skip the mode popup. Energy is checked against the cost for
        // level 0, and entry also uses level 0.
        if (missionDbData.missionType == MissionType.Boss || missionDbData.missionType == MissionType.SubBoss) {
            int curEnergy = ClCvCommonInterface.Instance._clCtrl.GetCurEnergy ();
            // MissionモードなしのときReqEnergyで対応。
            int reqEnergy = ClCvCommonInterface.Instance._clCtrl.GetReqEnergy (this._missionListItemUiData._missionDbId, 0);
            if (curEnergy < reqEnergy) {
                int curEnergyCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount (1L);
                CommonMethod.ProcRaidFailedByNotEnoughEnergy (false, curEnergyCount, Entity.ContentType.ScenarioMission);
            } else {
                EnterMission (0);
            }
        } else {
            // All other types open the mode-select popup, passing this row, the mission id and the
            // cleared level.
            MissionModeSelectPopUpUiData missionModeSelectPopUpUiData = new MissionModeSelectPopUpUiData (UiId.PopUpUi_MissionModeSelectPopUpUi, this, this._missionListItemUiData._missionDbId, this._clearedMissionLv);
            CvEventMgr.SendActivatePopUpEvent (new CvEventMgr.ActivatePopUpEventArgs (missionModeSelectPopUpUiData));
        }

    }

    public void EnterMission (int selectedMissionLv)
    {
        //最大値以上のデッキコストになってないかチェック
        if (ClCvCommonInterface.Instance._clCtrl.IsExceededDeckCost ()) {
            ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedDeckCost ();
            return;
        }
        //最大値以上のデッキ枚数になっていないかチェック
        if (ClCvCommonInterface.Instance._clCtrl.IsExceededKaizinCardCount ()) {
            ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedKaizinCardCount ();
            return;
        }

        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData (this._missionListItemUiData._missionDbId);
        // Normal and Hirameki types send the mission request with the chosen level. Boss types
        // send the boss request without a level. Any other type sends nothing but still reaches
        // the top-menu update below.
        switch (missionDbData.missionType) {
        case MissionType.Normal:
        case MissionType.Hirameki:
            ClCvEventMgr.SendReqEnterMissionEvent (HandleResEnterMissionEvent, new ClCvEventMgr.ReqEnterMissionEventArgs (this._missionListItemUiData._missionDbId, selectedMissionLv));
            break;
        case MissionType.Boss:
        case MissionType.SubBoss:
            ClCvEventMgr.SendReqEnterBossBattleEvent (new ClCvEventMgr.ReqEnterBossBattleEventArgs (this._missionListItemUiData._missionDbId), HandleResEnterBossBattleEvent);
            break;
        default:
            break;
        }

        //左側のsaveDataが更新されているかもしれないということで、カルスト同期事前通知を送る
        CvEventMgr.SendUpdateTopMenuUiEvent (null);
    }

    public void OnClick ()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData (this._missionListItemUiData._missionDbId);
        // Row clicks only matter for missions that need tickets; all other missions return at
        // once.
        if (missionDbData.reqTickets <= 0) {
            return;
        }

        // ステージ名の前に「秘」がついている状態で
        bool isLocked = this.IsLockedByHirameki (missionDbData.reqTickets);
        if (isLocked) {
            // A point shortage only shows a message. With enough points, a confirm popup asks
            // first, and its confirm button calls MsgPopUpUi_ClickConfirmBtCb.
            int ownHiramekiPoint = ClCvCommonInterface.Instance._clCtrl.GetHiramekiPoint ();
            // ひらめきポイントが足りない場合は
            if (ownHiramekiPoint < missionDbData.reqTickets) {
                // 不足しているメッセージ。
                string msg = CapDbMgr.GetCap ("require_hirameki_point", new object[] { missionDbData.reqTickets });
                ClientViewFunc.ActivateMsgPopUpUi (msg, MsgPopUpUiType.CloseByTouch);
            } else {
                string message = CapDbMgr.GetCap ("confirm_unlock_hirameki_stage");
                List<BtData> btDataList = new List<BtData> ();
                btDataList.Add (new BtData ("confirm", this.MsgPopUpUi_ClickConfirmBtCb));
                btDataList.Add (new BtData ("cancel", null));
                MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData (UiId.PopUpUi_Msg, message, btDataList, MsgPopUpUiType.CloseByTouch, null);
                CvEventMgr.SendActivatePopUpEvent (new CvEventMgr.ActivatePopUpEventArgs (msgPopUpUiData));
            }
        }
    }

    void MsgPopUpUi_ClickConfirmBtCb ()
    {
        // 表示されているミッションを解放する
        ClCvEventMgr.SendReqUnlockHiramekiMissionEvent (new ClCvEventMgr.ReqUnlockHiramekiMissionEventArgs (this._missionListItemUiData._missionDbId), (eventArgs) => {
            // ロックUIを隠す。
            this._LockUiCtrl.Deactivate ();
            //右上のひらめきポイント表示の更新
            CvEventMgr.SendUpdateHiramekiTicketEvent (null);

            // ミッション選択ボタン有効
            this._enterMissionBtGo.SetActive (true);
        });
    }
}
