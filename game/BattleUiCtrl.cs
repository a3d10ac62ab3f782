/*
 * Base controller for battle screens. It ties together the slot machine UI, both card decks,
 * message pop-ups, the all-out-attack gauge, the consumed-energy display and damage numbers, and
 * leaves screen-specific setup and result pop-ups to subclasses. Init fetches child controllers
 * from their prefab slots and fills the gimmick facility; ActivateAndUpdateAfterMove then stores
 * the BattleUiData. A turn is a queue of ActionCvData: each action goes to the deck of its source
 * actor, whose end callback starts the next one. An empty queue asks for the battle result, which
 * either plays the loser's die animation before the end UI or just ends the turn and re-enables
 * the slot machine and all-out button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//バトル画面用のUiコントローラの抽象クラス。
public abstract class BattleUiCtrl : UiCtrl {
    /// <summary>
    /// Read throughout this class but never assigned in it. It must be set before Init reaches
    /// InitGimmickFacility.
    /// </summary>
    protected TacticsMachUiCtrl _tmUiCtrl;
    public OpponentKaizinCardDeckUiCtrl _opponentKaizinCardDeckUiCtrl;
    public PrefabSlot _SimpleMsgPopUpUiPs;
    public PrefabSlot _BuffMsgPopUpUiPs;
    public UITexture _bgTx;
    public GameObject _SkipIntroBt;
    public GameObject _ScreenPanelUi;
    public PrefabSlot _AllOutAttackUiPs;
    /// <summary>
    /// Taken from _AllOutAttackUiPs in Init and given this controller as the target for its clicks.
    /// </summary>
    protected AllOutAttackUiCtrl _AllOutAttackUiCtrl;
    public SfxDigitBoard _AllOutAttackDamage;
    public PrefabSlot _ConsumedBcUiPs;
    public DamageUiMgr _damageUiMgr;

    protected BattleUiData _battleUiData;
    protected BattleResultData _battleResultData;
    /// <summary>
    /// Effect of the current buff message, loaded by the two buff message methods and unloaded by
    /// DeactivateCardMathBuffMsg.
    /// </summary>
    protected SfxContainer _msgSfx;

    public UserKaizinCardDeckUiCtrl _userKaizinCardDeckUiCtrl { get; protected set; }
    public SpecialActionNameUiCtrl _simpleMsgPopUpUiCtrl { get; private set; }
    public SpecialActionNameUiCtrl _buffMsgPopUpUiCtrl { get; private set; }
    public ConsumedBcUiCtrl _consumedBcUiCtrl { get; private set; }

    public BattleType _battleType {
        get { return this._battleUiData._battleType; }
    }

    public SlotMachControlType _curSlotMachControlType {
        get { return this._tmUiCtrl._curControlType; }
    }

    /// <summary>
    /// Pending actions of the current turn. StartNextAction takes them one at a time and Reset
    /// clears them.
    /// </summary>
    protected Queue<ActionCvData> _actionCvDataQueue = new Queue<ActionCvData>();
    /// <summary>
    /// Runs queued animations such as the battle prepare one and is ticked from UpdateUiPerTick.
    /// </summary>
    protected AniMgr _aniMgr = new AniMgr ();

    public override void Init (IUiInitData initData = null) {
        base.Init (initData);

        // Runs first because InitGimmickFacility reads _tmUiCtrl and its lists.
        this.InitUiCtrl ();

        this.InitGimmickFacility();
        GimmickManager manager = GimmickManager.instance;
        // The manager is initialized only after InitGimmickFacility has filled the facility, and
        // is then told the battle has started.
        manager.InitializeForBattle(this.GetComponent<GimmickFacility>());
        manager.DoAction(GimmickAction.BattleStart);

        this._simpleMsgPopUpUiCtrl = this._SimpleMsgPopUpUiPs._go.GetComponent <SpecialActionNameUiCtrl>();
        this._buffMsgPopUpUiCtrl = this._BuffMsgPopUpUiPs._go.GetComponent <SpecialActionNameUiCtrl>();

        this._AllOutAttackUiCtrl = this._AllOutAttackUiPs._go.GetComponent <AllOutAttackUiCtrl>();
        this._AllOutAttackUiCtrl.Init (new AllOutAttackUiInitData (this));

        this._consumedBcUiCtrl = this._ConsumedBcUiPs._go.GetComponent<ConsumedBcUiCtrl>();
        this._consumedBcUiCtrl.Init (null);

        this._damageUiMgr.Init();
    }

    // GimmickManager用の色んな設定をする
    protected virtual void InitGimmickFacility() {
        // Copies lamp, reel, screen, pivot and lever references from the slot machine UI into the
        // GimmickFacility on this object. Each loop is bounded by the facility's array length, so
        // those arrays must already be allocated, and each slot machine list must be at least as
        // long.
        GimmickFacility facility = this.GetComponent<GimmickFacility>();
        facility.reelSideLampPivotL = _tmUiCtrl._ReelSideLampLPivot;
        facility.reelSideLampPivotR = _tmUiCtrl._ReelSideLampRPivot;
        facility.reelSideLampL = _tmUiCtrl._ReelSideLampL;
        facility.reelSideLampR = _tmUiCtrl._ReelSideLampR;
        facility.reelSideBackLampL = _tmUiCtrl._ReelSideBackLampL;
        facility.reelSideBackLampR = _tmUiCtrl._ReelSideBackLampR;
        for(int i=0; i<facility.reels.Length; i++) {
            facility.reels[i] = _tmUiCtrl._reelUiList[i].GetComponent<UIReel>();
        }
        for(int i=0; i<facility.reelScreen.Length; i++) {
            facility.reelScreen[i] = _tmUiCtrl._ReelBlackScreen[i];
        }
        for(int i=0; i<facility.reelPivots0.Length; i++) {
            facility.reelPivots0[i] = _tmUiCtrl._ReelPivots0[i];
        }
        for(int i=0; i<facility.reelPivots1.Length; i++) {
            facility.reelPivots1[i] = _tmUiCtrl._ReelPivots1[i];
        }
        for(int i=0; i<facility.reelPivots2.Length; i++) {
            facility.reelPivots2[i] = _tmUiCtrl._ReelPivots2[i];
        }
        facility.leverUp = _tmUiCtrl._LeverUp;
        facility.leverDown = _tmUiCtrl._LeverDown;
    }

    protected override void InitEventHandler () {
        base.InitEventHandler ();

        // These are assignments, so each replaces any handler set before; UninitEventHandler does
        // not clear them.
        ClCvEventMgr.HandleNetworkErrorEvent = this.HandleNetworkErrorEvent;
        CvEventMgr.HandleClickMenuUiExitBtEvent = this.HandleClickMenuUiExitBtEvent;
        CvEventMgr.HandleSetActiveAniSkipBtEvent = this.HandleSetActiveAniSkipBtEvent;
    }

    public override void Uninit () {
        // Child controllers are uninitialized before the base class tears this one down.
        this._opponentKaizinCardDeckUiCtrl.Uninit ();
        this._userKaizinCardDeckUiCtrl.Uninit ();
        this._tmUiCtrl.Uninit ();

        base.Uninit ();
    }

    protected override void UninitEventHandler () {
    }

    public override void ActivateAndUpdateAfterMove (IUiData uiData) {
        base.ActivateAndUpdateAfterMove (uiData);

        this._battleUiData = uiData as BattleUiData;

        // Shows the user's deck from the stored data with its turn marker. The slot machine gets a
        // deactivate event here, and EndBattleTurn sends the activate event later.
        this._userKaizinCardDeckUiCtrl.ActivateAndUpdateUi (this._battleUiData._userBattleKaizinCardDeckData);
        this._userKaizinCardDeckUiCtrl.SetVisibleTurnSp (true);

        this._tmUiCtrl.HandleDeactivateEvent ();
    }

    //アクティベート処理。
    public override void Activate () {
        base.Activate ();

        // Shows the slot machine and both decks, and hides the pop-ups, skip button, damage board,
        // consumed display and all-out gauge. StartBattle brings the gauge back.
        this._tmUiCtrl.Activate ();
        this._userKaizinCardDeckUiCtrl.Activate ();
        this._opponentKaizinCardDeckUiCtrl.Activate ();
        this._simpleMsgPopUpUiCtrl.Deactivate ();
        this._buffMsgPopUpUiCtrl.Deactivate ();
        NGUITools.SetActive (this._SkipIntroBt, false);
        NGUITools.SetActive (this._AllOutAttackDamage.gameObject, false);
        this._consumedBcUiCtrl.Deactivate();
        this._damageUiMgr.Activate();
        this._AllOutAttackUiCtrl.Deactivate();
    }

    public virtual void UpdateUi (IUiData uiData) {
    }

    public virtual void UpdateStealedCoin (long coin) {
    }

    public override void Deactivate () {
        this._tmUiCtrl.Deactivate ();
        this._userKaizinCardDeckUiCtrl.Deactivate ();
        this._opponentKaizinCardDeckUiCtrl.Deactivate ();

        base.Deactivate ();
    }

    public override void Reset () {
        base.Reset ();

        // Drops any actions still waiting, so the next turn starts from an empty queue.
        this._actionCvDataQueue.Clear ();
    }

    protected override void UpdateUiPerTick () {
        base.UpdateUiPerTick ();

        this._aniMgr.Update ();
    }

    // 表示系

    protected abstract void InitUiCtrl ();

    protected abstract void ActivateBattleResultPopUpUi ();

    protected abstract Entity.ContentType GetContentType ();

    // バトルスタート前。
    public virtual void StartBattleTurn () {
    }

    public virtual void StartBattleTurn (List<ActionCvData> actionCvDataList) {
        // Adds to the queue rather than replacing it, then starts processing. An empty list
        // reaches EndAction at once.
        foreach (ActionCvData actionCvData in actionCvDataList) {
            this._actionCvDataQueue.Enqueue (actionCvData);
        }

        this.StartNextAction ();
    }

    protected virtual void EndBattleTurn () {
        // Re-enables the slot machine and all-out button. The gauge is refreshed from the last
        // slot machine result only when one exists; otherwise it keeps its current value.
        this._userKaizinCardDeckUiCtrl.EndBattleTurn ();
        this._opponentKaizinCardDeckUiCtrl.EndBattleTurn ();
        this._tmUiCtrl.HandleActivateEvent ();
        if (this._tmUiCtrl._tacticsMachResultCvData != null) {
            this._AllOutAttackUiCtrl.UpdateUi (this._tmUiCtrl._tacticsMachResultCvData._allOutAttackValue);
        }
        this._AllOutAttackUiCtrl.HandleActivateEvent ();
        this._userKaizinCardDeckUiCtrl.SetVisibleTurnSp (true);
    }

    public void StartBattlePrepareAction () {
        // When the prepare animation finishes, EndCardMatchBuffCb starts the battle. The screen
        // panel stays shown until StartBattle hides it.
        this._aniMgr.Add (new BattlePrepareAni (this, this._battleUiData));
        this._aniMgr.StartAni (this.EndCardMatchBuffCb);

        NGUITools.SetActive (this._ScreenPanelUi, true);
    }

    private void StartNextAction () {
        // Runs actions strictly one after another because each deck's end callback comes back
        // here. For example, three queued actions give three StartAction calls and then EndAction.
        if (this._actionCvDataQueue.Count > 0) {
            ActionCvData actionCvData = this._actionCvDataQueue.Dequeue();
            KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = this.GetKaizinCardDeckUiCtrl (actionCvData._action._sourceActorType);
            kaizinCardDeckUiCtrl.StartAction (actionCvData, this.KaizinCardDeckUi_EndActionCb);
        } else {
            this.EndAction ();
        }
    }

    private void KaizinCardDeckUi_EndActionCb () {
        this.StartNextAction ();
    }

    protected virtual void EndAction () {
        // Hides the panel if it is still shown, then asks for the battle result; the reply
        // callback hands the result data to HandleBattleResult.
        if (NGUITools.GetActive (this._ScreenPanelUi)) {
            NGUITools.SetActive (this._ScreenPanelUi, false);
        }

        ClCvEventMgr.ReqBattleResultEventArgs reqBattleResultEventArgs = new ClCvEventMgr.ReqBattleResultEventArgs (false, (eventArgs) => {
            ClCvEventMgr.ResBattleResultEventArgs _resBattleResultEventArgs = eventArgs as ClCvEventMgr.ResBattleResultEventArgs;
            HandleBattleResult (_resBattleResultEventArgs._battleResultData);
        });
        ClCvEventMgr.SendReqBattleResultEvent (reqBattleResultEventArgs);
    }

    protected virtual void HandleBattleResult (BattleResultData battleResultData) {
        // Null means the battle continues: the turn ends and the queue resets. Otherwise the slot
        // machine is set to END and the loser's deck plays its die animation, the opponent's on
        // Win and the user's on any other result. The end UI, turn end and reset wait for that
        // animation.
        if (battleResultData != null) {
            this._tmUiCtrl.GetStateMgr ().SetState (SmUiState_Index.END);

            KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = null;
            if (battleResultData._resultType == BattleResultType.Win) {
                kaizinCardDeckUiCtrl = this._opponentKaizinCardDeckUiCtrl;
            } else {
                kaizinCardDeckUiCtrl = this._userKaizinCardDeckUiCtrl;
            }

            kaizinCardDeckUiCtrl.StartDieAction(() => {
                this.ActivateBattleEndUi(battleResultData);
                this.EndBattleTurn();
                this.Reset();
            });
        } else {
            this.EndBattleTurn ();
            this.Reset ();
        }
    }

    protected virtual void ActivateBattleEndUi (BattleResultData battleResultData) {
        // Stores the result, which ActivateCollectionEventPoint and ActivateBattleResultAni read,
        // then refreshes the top menu and stops this object's audio.
        this._battleResultData = battleResultData;

        CvEventMgr.SendUpdateTopMenuUiEvent (null);

        this.gameObject.audio.Stop ();
    }

    protected void ActivateCollectionEventPoint() {
        // Reads _battleResultData, so it must follow ActivateBattleEndUi. It returns unless event
        // 1 exists, and a missing reward or zero points shows nothing. The queued pop-up is told
        // whether the slot machine is on Auto.
        if (!ClCvCommonInterface.Instance._clCtrl.IsExistEvent (1)) {
            return;
        }

        int collectionEventPoint = 0;
        if (this._battleResultData._battleRewardData != null) {
            collectionEventPoint = this._battleResultData._battleRewardData._collectionEventPoint;
        }

        if (collectionEventPoint > 0) {
            bool isAutoPlay = false;
            if (this._tmUiCtrl._curControlType == SlotMachControlType.Auto) {
                isAutoPlay = true;
            }
            PopUpUiData popUpUiData = new CollectionEventItemRewardUiData (collectionEventPoint, isAutoPlay);
            CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs (popUpUiData);
            CvEventMgr.SendActivateQueuedPopUpUiEvent (activateQueuedPopUpUiEventArgs);
        }
    }

    public void ActivateBattleMsgPopUpUi (string msg) {
        this._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi (msg);
        // Queues the message as a pop-up that plays ShowSpecialActionName on the message object,
        // instead of playing it directly.
        SfxPopUpUiData popUpUiData = new SfxPopUpUiData ("ShowSpecialActionName", "card get", this._simpleMsgPopUpUiCtrl.gameObject);
        CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs (popUpUiData);
        CvEventMgr.SendActivateQueuedPopUpUiEvent (activateQueuedPopUpUiEventArgs);
    }

    public void ActivateCardMatchBuffMsg (string msg, ref int sfxInstanceId, SfxEventCallback cb) {
        // Unlike ActivateBattleMsgPopUpUi, this plays the effect at once, also plays the buff
        // sound, and returns the effect's instance id so the caller can match events reaching cb.
        this._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi (msg);
        this._msgSfx = SfxManager.instance.LoadSfxBySfxId("ShowSpecialActionName", cb);
        this._msgSfx.SetGameObjectSlot("card get", this._simpleMsgPopUpUiCtrl.gameObject);

        ClientViewConst._soundMgrCtrl.OneShotPlay ("battle_buff");
        sfxInstanceId = this._msgSfx.GetInstanceID();
    }

    public void ActivateCardTypeBuffMsg (string msg, ref int sfxInstanceId, SfxEventCallback cb) {
        // Same steps as the card match message: the effect is kept in _msgSfx and its instance id
        // is returned.
        this._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi (msg);
        this._msgSfx = SfxManager.instance.LoadSfxBySfxId ("ShowSpecialActionName", cb);
        this._msgSfx.SetGameObjectSlot ("card get", this._simpleMsgPopUpUiCtrl.gameObject);

        ClientViewConst._soundMgrCtrl.OneShotPlay ("battle_buff");
        sfxInstanceId = this._msgSfx.GetInstanceID ();
    }

    public void DeactivateCardMathBuffMsg () {
        // The null check allows this to be called when no buff message effect is loaded.
        if (this._msgSfx != null) {
            SfxManager.instance.UnloadSfx (this._msgSfx);
            this._msgSfx = null;
        }
        this._simpleMsgPopUpUiCtrl.Deactivate ();
    }

    protected void ActivateBattleResultAni () {
        // Needs _battleResultData from ActivateBattleEndUi. Win plays BattleWin and every other
        // result plays BattleLose, queued like other pop-ups.
        string sfxId = string.Empty;
        if (this._battleResultData._resultType == BattleResultType.Win) {
            sfxId = "BattleWin";
        } else {
            sfxId = "BattleLose";
        }

        PopUpUiData popUpUiData = new SfxPopUpUiData (sfxId);
        CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs (popUpUiData);
        CvEventMgr.SendActivateQueuedPopUpUiEvent (activateQueuedPopUpUiEventArgs);
    }

    protected void CommondUi_DeactivateCb (CommandUiArgs commandUiArgs) {
        // Closing the command UI always leads to the overridable exit request, which does nothing
        // in this class.
        this.SendReqExitBattleEvent ();
    }

    protected virtual void SendReqExitBattleEvent () {
    }

    public void StartBeAttackedAni (GameObject go, int attackTypeDbId) {
        // Plays the attack type's normal effect on the hit object, plus a shaker effect that both
        // shakes and tints the same object.
        AttackTypeDbData attackTypeDbData = AttackTypeDbMgr.Instance.GetAttackTypeDbData (attackTypeDbId);
        SfxContainer sfx = SfxManager.instance.LoadSfxBySfxId (attackTypeDbData.normalSfxId, 0f, go);

        SfxContainer cardShaker = SfxManager.instance.LoadSfxBySfxId("card_shaker");
        cardShaker.SetGameObjectSlot ("ShakeTarget", go);
        cardShaker.SetGameObjectSlot ("ColorTarget", go);
    }

    public void StartBeStealedAni (GameObject go) {
        SfxContainer sfx = SfxManager.instance.LoadSfxBySfxId("search");
        sfx.SetGameObjectSlot ("card", go);
    }

    public void StartDamageAni (Vector3 pos, int damage) {
        this._damageUiMgr.StartDamageAni (pos, damage);
    }

    public KaizinCardDeckUiCtrl GetKaizinCardDeckUiCtrl (ActorType actorType) {
        // Maps User and Opponent to their decks; any other actor type returns null.
        KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = null;
        if (actorType == ActorType.User) {
            kaizinCardDeckUiCtrl = this._userKaizinCardDeckUiCtrl;
        } else if (actorType == ActorType.Opponent) {
            kaizinCardDeckUiCtrl = this._opponentKaizinCardDeckUiCtrl;
        } else {
        }
        return kaizinCardDeckUiCtrl;
    }

    public KaizinCardDeckUiCtrl GetKaizinCardDeckUiCtrl(TargetActorType targetActorType) {
        // Same mapping for target actors; any value other than User or Opponent returns null.
        KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = null;
        if (targetActorType == TargetActorType.User) {
            kaizinCardDeckUiCtrl = this._userKaizinCardDeckUiCtrl;
        } else if (targetActorType == TargetActorType.Opponent) {
            kaizinCardDeckUiCtrl = this._opponentKaizinCardDeckUiCtrl;
        } else {
        }
        return kaizinCardDeckUiCtrl;
    }

    public virtual void HandleClickLeverBtEvent () {
    }

    private void HandleSetActiveAniSkipBtEvent (EventArgs eventArgs) {
        CvEventMgr.SetActiveAniSkipBtEventArgs _eventArgs = eventArgs as CvEventMgr.SetActiveAniSkipBtEventArgs;
        // Toggles only when the state differs, so repeated events with the same flag change
        // nothing.
        if (NGUITools.GetActive (this._SkipIntroBt) != _eventArgs._isActive) {
            NGUITools.SetActive (this._SkipIntroBt, _eventArgs._isActive);
        }
    }

    protected void EndDeckIntroAniCb () {
        this.StartNextAction ();
    }

    protected virtual void EndCardMatchBuffCb () {
        // Callback of the prepare animation; subclasses can override it to add steps before
        // StartBattle.
        this.StartBattle ();
    }

    protected virtual void StartBattle () {
        this._userKaizinCardDeckUiCtrl.StartAppearCardAni ();
        this._opponentKaizinCardDeckUiCtrl.StartAppearCardAni ();
        // Shows the gauge with the starting value from the battle data and enables its button, so
        // the button can light at once if that value is 1 or more.
        if (this._AllOutAttackUiCtrl != null) {
            this._AllOutAttackUiCtrl.ActivateAndUpdateUi (this._battleUiData._allOutAttackValue);
            this._AllOutAttackUiCtrl.HandleActivateEvent ();
        }

        NGUITools.SetActive (this._ScreenPanelUi, false);
    }

    public void HandleStopDeckIntroAni () {
        // Drains the queue, starting each action and stopping its animation right away, so
        // skipping puts every remaining action in place at once. Each action still registers the
        // end callback.
        while (this._actionCvDataQueue.Count > 0) {
            ActionCvData actionCvData = this._actionCvDataQueue.Dequeue();
            KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = this.GetKaizinCardDeckUiCtrl (actionCvData._action._sourceActorType);
            kaizinCardDeckUiCtrl.StartAction (actionCvData, this.KaizinCardDeckUi_EndActionCb);
            kaizinCardDeckUiCtrl.StopAni ();
        }
    }

    private void HandleAllOutAttack () {
        // On success, the reply updates the slot machine result's value (if a result exists) and
        // the gauge, then runs the returned actions as a new turn. Outside the tutorial, any code
        // other than Success shows an error pop-up instead; in the tutorial the reply is applied
        // whatever the code.
        ClCvEventMgr.SendReqAllOutAttackEvent (null, (eventArgs) => {
            ClCvEventMgr.ResAllOutAttackEventArgs _resAllOutAttackEventArgs = eventArgs as ClCvEventMgr.ResAllOutAttackEventArgs;
            if (!ClCvCommonInterface._sceneEvtUiCtrl._isDoingAlloutTutorial && _resAllOutAttackEventArgs._clientErrorCode != ClientErrorCode.Success) {
                this.ActivateAllOutAttackErrorPopUpUi (_resAllOutAttackEventArgs._clientErrorCode);
            } else {
                if (this._tmUiCtrl._tacticsMachResultCvData != null) {
                    this._tmUiCtrl._tacticsMachResultCvData.UpdateAllOutAttackValue (_resAllOutAttackEventArgs._curAllOutAttackValue);
                }
                this._AllOutAttackUiCtrl.UpdateUi (_resAllOutAttackEventArgs._curAllOutAttackValue);
                this.StartBattleTurn (_resAllOutAttackEventArgs._actionCvDataList);
            }
        });
    }

    //全体攻撃ボタンを押した時のエラーをハンドリングする。
    private void ActivateAllOutAttackErrorPopUpUi (ClientErrorCode clientErrorCode) {
        // Not enough battle energy opens an item pop-up whose use callback retries the attack;
        // every other code shows a generic error pop-up.
        if (clientErrorCode == ClientErrorCode.NotEnoughBattleEnergy) {
            Entity.ContentType contentType = this.GetContentType ();
            ClientViewFunc.ActivateNotEnoughBePopUpUi (contentType, this.UseItemCb, true);
        } else {
            ClientViewFunc.ActivateErrorPopUpUi (clientErrorCode);
        }
    }

    //使用ボタンを押した。
    private void UseItemCb () {
        // After an item is used, the whole all-out request is sent again.
        this.HandleAllOutAttack ();
    }

    //通信エラーが起きた時の処理。
    private void HandleNetworkErrorEvent (EventArgs eventArgs) {
        // バイブ
        if (this._tmUiCtrl._curControlType == SlotMachControlType.Auto) {
            ClientViewFunc.Vibrate ();
        }
    }

    protected virtual void HandleClickMenuUiExitBtEvent (EventArgs eventArgs) {
    }

    public virtual void HandleClickSkipIntroBt () {
        // During the prepare animation only that animation stops; otherwise both decks stop their
        // current animations.
        if (this._aniMgr._curActionAni != null && this._aniMgr._curActionAni._aniType == AniType.BattlePrepare) {
            this._aniMgr.StopAni ();
        } else {
            this._userKaizinCardDeckUiCtrl.StopAni ();
            this._opponentKaizinCardDeckUiCtrl.StopAni ();
        }
    }

    public void HandleClickSpinBtEvent () {
        // Spinning disables the all-out button until EndBattleTurn enables it again.
        this._AllOutAttackUiCtrl.HandleDeactivateEvent();
    }

    public void HandleClickAllOutBt () {
        string cap = CapDbMgr.GetCap ("confirm_all_out_attack",1);

        // Outside the tutorial, a confirm and cancel pop-up is queued: confirm sends the request
        // and cancel has no handler. In the tutorial the request is sent at once and the looked-up
        // text goes unused.
        if (!ClCvCommonInterface._sceneEvtUiCtrl._isDoingAlloutTutorial) {
            List<BtData> btDataList = new List<BtData> ();
            btDataList.Add (new BtData ("confirm", this.HandleAllOutAttack, true, false));
            btDataList.Add (new BtData ("cancel", null, true, false));
            PopUpUiData popUpUiData = new MsgPopUpUiData (UiId.PopUpUi_Msg, cap, btDataList);
            CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs (popUpUiData);
            CvEventMgr.SendActivateQueuedPopUpUiEvent (activateQueuedPopUpUiEventArgs);
        } else {
            this.HandleAllOutAttack ();
        }
    }

    protected override void HandleEscapeKeyEvent() {
        base.HandleEscapeKeyEvent();
        if(
                this._tmUiCtrl.GetState() == SmUiState_Index.SPIN_READY &&  //次のスピンを待っている状態
                !this.GetRootUiCtrl()._isGameExitPopup &&  //exitポップアップがでてなくて
                this.GetRootUiCtrl().CanMoveUiByEscapeKey()  //rootUiが動かせる時
          ) {

            // When the three conditions above hold, escape toggles the slot machine menu.
            if(!this._tmUiCtrl._smMenuUiCtrl.IsActive()) {
                this._tmUiCtrl._smMenuUiCtrl.Activate ();
            } else {
                this._tmUiCtrl._smMenuUiCtrl.Deactivate ();
            }
        }
    }
}
