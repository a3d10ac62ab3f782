/*
 * Handles the login and account-creation requests that the view layer raises once InitHandler has
 * registered these handlers with ClCvEventMgr. Each handler gathers client and device details into
 * a parameter object and posts it to the server. All follow-up work then runs inside the response
 * callback. A successful login either leads to character selection, when the server sets
 * needCharSelect, or restores game data and then resumes any mission the player's room is in
 * through DecideEnterToTargetScene. Both account paths store invitee rewards on the shared
 * ClientLogic, where SetInviteeRewards keeps only the first set it receives.
 */
using System;
using static Entity;
using JsonFx.Json;

public class LogInScene : Scene
{
    public LogInScene(ClientLogic clientLogic) : base(clientLogic, SceneId.LogInScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }                // Scene生存直後の初期化処理

    public override void InitHandler()
    {
        base.InitHandler();

        // Plain assignment replaces whatever handler each static slot held, so login and
        // account-creation requests go to the scene that ran InitHandler last.
        ClCvEventMgr.HandleReqLogInEvent = HandleReqLogInEvent;
        ClCvEventMgr.HandleReqCreateAccountEvent = HandleReqCreateAccountEvent;
    }

    private void HandleReqLogInEvent(System.EventArgs eventArgs)
    {
        // Preloading the mission database starts before the server call and does not depend on how
        // the login turns out.
        Db.Instance.PreLoad(DbId.MissionDb);
        // Expects ReqLogInEventArgs; any other argument type makes this cast yield null, and the
        // next line then throws.
        ClCvEventMgr.ReqLogInEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqLogInEventArgs;
        string accountId = reqArgs._accountIdOrUuid;

        // * サーバにログイン情報を問い合わせる * //
        // ログイン情報を取得中...(コネクティング画面)
        LoginParam param = new LoginParam();
        TimeZone timeZone = TimeZone.CurrentTimeZone;
        // The offset is measured at a fixed date rather than at the current moment, so it does not
        // change with the time of year the login happens.
        DateTime dt = timeZone.ToLocalTime( new DateTime(2000, 1, 1) );
        TimeSpan tsp = timeZone.GetUtcOffset( dt );
        param.accountId = accountId;
        param.idType = reqArgs._accountIdType;
        param.marketType = (int)ClientConstDataMgr.Instance._marketType;
        param.clientRev = ClientConstDataMgr.Instance._clientVer.MinorRevision;
        param.deviceCheck = reqArgs._deviceCheck;
        // TimeSpan.Hours drops the minutes, so an offset of +5:30 sends 5 and one of -9:30 sends
        // -9.
        param.utcOffset = tsp.Hours;            //UTCからのズレを取得（時間単位）
        param.osType = CommonDefine.OsType.Andriod;
        param.uuid = UnityToAndroid.getUUID();
        // In "qa" mode no registration id is fetched, and deviceToken keeps its default value.
        if(GameOption.Instance._mode != "qa")
        {
            param.deviceToken = UnityToAndroid.getRegId(); //端末ユニークID
        }
        param.mac = UnityToAndroid.getMacAddress();
        param.modelName = UnityToAndroid.getModelName();
        param.phone = UnityToAndroid.getPhoneNumber();
        param.langType = (int)(ClientViewConst._setupData._country);
        // Only the NORM account type sends a password; other types send the account id without
        // one.
        if (reqArgs._accountIdType == CommonDefine.AccountIdType.NORM) {
            param.passwd = reqArgs._password;
        }
        param.apiVer = 2;

        LoginResult loginResult = new LoginResult();
        // The JSON response is read into LoginResult, and its error code decides between the
        // success path and a failure reply.
        ClientResource.Post (ClientResource.GetUri ("/front/login"), param, (Response res) => { 
            loginResult = JsonReader.Deserialize<LoginResult> (res.recvString);                
            if (loginResult.error == (int)ClientErrorCode.NoError) {
                // The auth key and language type are stored first, ahead of every follow-up call
                // in both success branches.
                ClientResource.SetAuthKey (loginResult.authKey);
                ClientResource.SetLangType (param.langType);

                // ★立体機動キャンペーンのバナーUIを既に表示したか否か入れておく
                ClCvCommonInterface._rootUiCtrl._hasShownRalratiaBannerHomeUi
                    = loginResult.supressBanner;

                // ★会員PのDBにアクセスしている最中にAndroidの端末が落ちた時のために、会員PのDBアクセス結果を入れておく
                if (ClientConstDataMgr.Instance._marketType == MarketType.MyCard) {
                    ClCvCommonInterface._rootUiCtrl._CheckBuyCacheMyCardResult
                        = loginResult.mycard;
                } else {
                    // Other markets clear the cached result, so a value from an earlier login does
                    // not carry over.
                    ClCvCommonInterface._rootUiCtrl._CheckBuyCacheMyCardResult = null;
                }

                // The same supressBanner flag also marks the web notice as viewed.
                _clientLogic.setWebNoticeViewed(loginResult.supressBanner);
                
                if(loginResult.needCharSelect)
                {
                    //キャラクター選択へ進むように伝える
                    _clientLogic._accountClData.UpdateAccountSvData(loginResult.playerId,
                                                                    accountId,
                                                                    reqArgs._accountIdType);
                    // 招待報酬を設定
                    RewardQuantity[] rewardQuantity = new RewardQuantity[loginResult.inviteeRewards.Count];
                    // The reward collection is copied into an array sized by its Count, because
                    // SetInviteeRewards takes an array.
                    loginResult.inviteeRewards.CopyTo(rewardQuantity);
                    SetInviteeRewards(rewardQuantity);
                    // Reports success with -1 as the mission id and true as the last argument; the
                    // no-room reply in DecideEnterToTargetScene sends false in that position.
                    ClCvEventMgr.SendResLogInEvent(new ClCvEventMgr.ResLogInEventArgs(loginResult.error, -1, true));

                    ClientViewConst._soundMgrCtrl.StopBgm();
                    // The view moves to CharSelectUi, and the BGM restarts, only in the completion
                    // callback of the intro event.
                    ClCvCommonInterface._sceneEvtUiCtrl.StartIntroSceneEvent ( (CallbackType)( () => {
                        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs (UiId.CharSelectUi, new CharSelectSceneUiData (accountId, _clientLogic._inviteeRewards, false, -1), null));
                        ClientViewConst._soundMgrCtrl.PlayBgm ();
                    }) );
                }
                else {
                    _clientLogic._accountClData.UpdateAccountSvData(loginResult.playerId,
                                                                    accountId, 
                                                                    reqArgs._accountIdType);
                    // Account type, password and account id are saved locally only on the path
                    // without character selection.
                    SaveMgr.SaveAccountType(reqArgs._accountIdType);
                    SaveMgr.SavePassword(reqArgs._password);
                    SaveMgr.SaveAccountId(param.accountId);

                    // DecideEnterToTargetScene is passed as the callback of HandleUnifiedGameData
                    // instead of being called directly here.
                    _clientLogic.HandleUnifiedGameData(loginResult.us, 
					                                   ()=>{DecideEnterToTargetScene();});

                    // アジト情報を更新する
                    _clientLogic.HandleAgitStatus(loginResult.agit);
                    
                    // After ClientLogic stores the agit status, the same data is sent to the view
                    // as an update event.
                    ClCvEventMgr.SendUpdateAgitStatusEvent(new ClCvEventMgr.ResAgitStatusEventArgs(loginResult.agit));
                }
            }
            else {
                // On a server error only the error code goes back, with mission id -1 and false,
                // and no auth key or account data is stored.
                ClCvEventMgr.SendResLogInEvent(new ClCvEventMgr.ResLogInEventArgs(loginResult.error, -1, false));
            }
        });
    }
    
    private void CheckCountryEvent()
    {
    }

    /// <summary>
    /// Picks where the player goes after game data is handled: into the room's mission when
    /// _missionRoom is set, otherwise a plain login-success reply.
    /// </summary>
    private void DecideEnterToTargetScene()
    {
        /// ミッションデータ遷移
        int missionId = -1;
        if(_clientLogic._missionRoom!=null){ //部隊にいるならミッションへ
            missionId = _clientLogic._missionRoom.missionId;
            int areaDbId = MissionDbMgr.GetAreaDbId(missionId);
            // The mission area is fetched first, and the mission type is looked up only inside
            // that fetch's callback.
            _clientLogic.SendGetMissionArea (areaDbId, () =>
            {
                MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);
                // Mission types not listed here match no case, and nothing further is sent for
                // them.
                switch (missionDbData.missionType)
                {
                case MissionType.Normal:
                case MissionType.Hirameki:
                        InGameScene scene = _clientLogic.GetScene(SceneId.InGameScene) as InGameScene;
                        scene.UpdateMissionId(_clientLogic._missionRoom.missionId);

                        InGameSaveData inGameSaveData = SaveMgr.LoadMission();
                        BattleSaveData battleSaveData = SaveMgr.LoadBattle();

                        // A saved in-progress mission is entered with level 0, while a fresh entry
                        // passes the room's level; the battle save data is passed in both cases.
                        if (inGameSaveData != null)
                            _clientLogic.MoveToMissionScene(missionId, inGameSaveData, battleSaveData, _clientLogic._missionRoom.conquestValue, 0);
                        else
                            _clientLogic.MoveToMissionScene(missionId, inGameSaveData, battleSaveData, _clientLogic._missionRoom.conquestValue, _clientLogic._missionRoom.level);
                        
                        break;
                case MissionType.Boss:
                case MissionType.SubBoss:
                    //ムービーデータを部屋にいるならムービーシーンへ
                    ClCvEventMgr.SendReqEnterBossBattleEvent(new ClCvEventMgr.ReqEnterBossBattleEventArgs(missionId, true), (EventArgs eventArgs) =>
                            {
                                ClCvEventMgr.ResEnterBossBattleEventArgs args = eventArgs as ClCvEventMgr.ResEnterBossBattleEventArgs;
                                CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs (UiId.BattleSceneUi, args._bossBattleUiDataNew, null));
                            });
                    break;
                case MissionType.Battle:
                case MissionType.Assault:
                        // Battle and Assault missions send the locally saved battle-mission state
                        // with the entry request, then open BattleMissionSceneUi from the reply.
                        BattleMissionSaveData battleMissionSaveData = SaveMgr.LoadBattleMission();
                    ClCvEventMgr.SendReqEnterBattleMissionEvent(new ClCvEventMgr.ReqEnterBattleMissionEventArgs(missionId, battleMissionSaveData), (EventArgs eventArgs) =>
                            {
                                ClCvEventMgr.ResEnterBattleMissionEventArgs args = eventArgs as ClCvEventMgr.ResEnterBattleMissionEventArgs;
                                CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs (UiId.BattleMissionSceneUi, args._battleMissionBattleUiData, null));
                            });
                    break;
                }
            } );
        }
        else {
            ClientErrorCode error = ClientErrorCode.NoError;
            // Without a room the reply is NoError, with missionId still -1 and false.
            ClCvEventMgr.SendResLogInEvent(new ClCvEventMgr.ResLogInEventArgs((int)error, missionId, false));
        }                    
    }

    #region アカウント作成に関連する処理
    /// <summary>
    /// Builds account-creation parameters much like the login request, adding the nation type and
    /// the newStart flag, and sends exactly one reply event whatever the outcome.
    /// </summary>
    private void HandleReqCreateAccountEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqCreateAccountEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqCreateAccountEventArgs;

        string accountId = reqArgs._accountId;
        int idType = reqArgs._type;
        CreateAccountParam param = new CreateAccountParam();
        param.accountId = accountId;
        param.idType = idType;
        param.marketType = (int)ClientConstDataMgr.Instance._marketType;
        param.nationType = ClientConstDataMgr.Instance._curNationType;
        param.clientRev = ClientConstDataMgr.Instance._clientVer.MinorRevision;
        param.osType = CommonDefine.OsType.Andriod;
        param.uuid = UnityToAndroid.getUUID();
        param.phone = UnityToAndroid.getPhoneNumber();
        if(GameOption.Instance._mode != "qa")
        {
            param.deviceToken = UnityToAndroid.getRegId(); //端末ユニークID
        }
        param.mac = UnityToAndroid.getMacAddress();
        param.modelName = UnityToAndroid.getModelName();
        TimeZone timeZone = TimeZone.CurrentTimeZone;
        DateTime dt = timeZone.ToLocalTime( new DateTime(2000, 1, 1) );
        TimeSpan tsp = timeZone.GetUtcOffset( dt );
        param.utcOffset = tsp.Hours;            //UTCからのズレを取得（時間単位）
        param.langType = (int)(ClientViewConst._setupData._country);
        param.newStart = reqArgs._newStart;
       

        if (idType == CommonDefine.AccountIdType.NORM) {
            param.passwd = reqArgs._password;
            // The password is saved locally before the request is sent, so it stays saved even if
            // account creation fails.
            SaveMgr.SavePassword( param.passwd );
        }
        
        ClientResource.Post(ClientResource.GetUri("/front/createAccount"), param, (Response res) => {
            CreateAccountResult back = JsonReader.Deserialize<CreateAccountResult>(res.recvString);
            // The raw error number is converted to ClientErrorCode, the type the reply event
            // carries.
            ClientErrorCode error = ClientCommonFunc.GetClientErrorCode(back.error);
                if (error == ClientErrorCode.NoError)
                {
                    // 招待報酬を設定
                    if (back.inviteeRewards != null)
                    {
                        // Unlike the login path, this path skips the rewards step when the reward
                        // list is null.
                        SetInviteeRewards(back.inviteeRewards);
					}
                    ClientResource.SetAuthKey (back.authKey);
                    ClientResource.SetLangType (param.langType);

                    _clientLogic._accountClData.UpdateAccountSvData(back.playerId,
                                                                    accountId, 
                                                                    idType);
                }
                // Sent on success and on failure alike, echoing newStart from the request.
                ClCvEventMgr.SendResCreateAccountEvent(new ClCvEventMgr.ResCreateAccountEventArgs(error, param.newStart));
            } );    
    }

    /// <summary>
    /// 招待報酬を設定
    /// </summary>
    /// <param name="inviteeRewards"></param>
    private void SetInviteeRewards(RewardQuantity[] inviteeRewards)
    {          
        // Only the first reward set is kept: once the list exists, later calls return without
        // changing it, and even an empty input creates a non-null empty list that blocks later
        // sets.
        if (_clientLogic._inviteeRewards != null)
        {
            return;
        }
        
        _clientLogic._inviteeRewards = new System.Collections.Generic.List<RewardInfo>();
        foreach(RewardQuantity reward in inviteeRewards)
        {
            // Each RewardQuantity becomes a RewardInfo with its type, id and count unchanged.
            _clientLogic._inviteeRewards.Add(new RewardInfo(reward.type, 
                                                            reward.id, 
                                                            reward.cnt));
        }
    }
    #endregion アカウント作成に関連する処理
}
