/*
 * Handles the character choice. It builds a create-player request from the chosen leader and the
 * values carried by the event, and posts it. If the reply reports success, it initialises the
 * player and game data from the returned status and then, in every case, reports the error code
 * back to the view.
 */
using System;


using JsonFx.Json;


// CharSelectに関するシーン処理
public class CharSelectScene : Scene{ 
    public CharSelectScene( ClientLogic clientLogic ):base( clientLogic, SceneId.CharSelectScene )
    {}
    //-------------------------------- implements Scene start

    // 初期化
    public override void Init(){
        base.Init();
    }

    // ハンドラ初期化設定
    public override void InitHandler(){
        base.InitHandler();
        ClCvEventMgr.HandleReqSelectCharEvent = new EventHandlerWithArgs( HandleReqSelectCharEvent );
    }

    // プレイヤー情報登録(ずっと使う奴)
    private void HandleReqSelectCharEvent( EventArgs eventArgs ){
        var args = eventArgs as ClCvEventMgr.ReqSelectCharEventArgs;
        int leaderId = args._leaderId;

        var leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData( leaderId );

        var createPlayerParam = new Entity.CreatePlayerParam();
        createPlayerParam.idType = _clientLogic._accountClData._idType;
		createPlayerParam.accountId = args._accountId;
        createPlayerParam.playerName = args._playerName;
        // The request sends the leader's kaizin type, not the leader id; the leader id is used
        // locally in Player.Init.
        createPlayerParam.kaizinType = leaderDbData.kaizinTypeId;
        createPlayerParam.deviceToken = "0";
        createPlayerParam.langType = (int)ClientViewConst._setupData._country;
        createPlayerParam.invitorId = args._inviteCode;
        createPlayerParam.countryCode = args._countryCode;

				// The placeholder token "0" is replaced by the Android registration id in every
				// mode except "qa".
				if(GameOption.Instance._mode != "qa") {
            createPlayerParam.deviceToken = UnityToAndroid.getRegId();
        }

        ClientResource.Post(
            ClientResource.GetUri( "/front/createPlayer" ),
            createPlayerParam,
            (Response res ) => {
                var result = JsonReader.Deserialize<Entity.CreatePlayerResult>( res.recvString );

                Entity.UnifiedStatus us = result.us;
                  
                // Player, game and account data are updated only on NoError; on any other code
                // nothing is changed.
                if( result.error == (int)ClientErrorCode.NoError ){
                    _clientLogic._player.Init( leaderId, us );
                    _clientLogic.UpdateUnifiedGameData( us );
                    // Stores the server-assigned player id alongside the account id and id type
                    // already held.
                    _clientLogic._accountClData.UpdateAccountSvData(
                        us.player.id,
                        _clientLogic._accountClData._accountId,
                        _clientLogic._accountClData._idType
                    );
                    _clientLogic.HandleUnifiedGameData( us, null );
                    _clientLogic.HandleAgitStatus( result.agit );
                    // チュートリアルのキャラ選択地点で
                    // アカウントIDが取れるのでここで送信
                    AsatPlugin.Event(
                        ClientViewConst._data.EventKeyCreatePlayer,
                        ClientViewConst._data.NumberOfEventTimes
                    );
                }

                // Sent whatever the result, carrying the server's error code.
                ClCvEventMgr.SendResSelectCharEvent(
                    new ClCvEventMgr.ResSelectCharEventArgs( result.error ) );
            }
        );
    }
}
