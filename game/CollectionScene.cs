/*
 * Answers collection-screen view events from client-side data: DNA code data, the card id set and
 * the trap item count. Setting a trap posts a use-item request for one item; the reply updates the
 * item stacks and the DNA code data before the new trap and piece counts are sent back.
 */
using System;
using UnityEngine;
using JsonFx.Json;

// カイジン図鑑シーンに関するシーン処理
public class CollectionScene : Scene{ 
    public CollectionScene( ClientLogic clientLogic ):base( clientLogic, SceneId.CollectionScene )
   {}

    //-------------------------------- implements Scene start

    // 初期化
    public override void Init(){
        base.Init();
    }

    // ハンドラ初期化設定
    public override void InitHandler(){
        base.InitHandler();
        ClCvEventMgr.HandleReqDnaSetEvent
            = new EventHandlerWithArgs( HandleReqDnaSetEvent );
        ClCvEventMgr.HandleReqSetTrapEvent
            = new EventHandlerWithArgs( HandleReqSetTrapEvent );
        ClCvEventMgr.HandleReqTrapCountEvent
            = new EventHandlerWithArgs( HandleReqTrapCountEvent );
        ClCvEventMgr.HandleReqKaizinCardCollectionDataEvent
            = new EventHandlerWithArgs( HandleReqKaizinCardCollectionDataEvent );
    }

    // DNAコード達を要求
    public void HandleReqDnaSetEvent( EventArgs args ){
        DnaCvData dnaCvData = _clientLogic._dnaCodeMgr.GetDnaCvData();
        ClCvEventMgr.SendResDnaSetEvent( 
            new ClCvEventMgr.ResDnaSetEventArgs( dnaCvData )
        );
    }

    public void HandleReqSetTrapEvent( EventArgs eventArgs ){
        var args = eventArgs as ClCvEventMgr.ReqSetTrapEventArgs;

        // The item request is built from the set's item id and the code's piece number, both
        // looked up in their tables.
        int setId  = args._dnaCodeCvData._dnaSetDbId;

        var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData( setId );

        int dnaCodeDbId = args._dnaCodeCvData._dnaCodeDbId;
        var dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData( dnaCodeDbId );

        // Uses one of item id 3 per request, the same id whose count HandleReqTrapCountEvent
        // reports.
        Entity.UseItemParam useItemParam = new Entity.UseItemParam(){
            itemId      = 3,
            contentType = 4,
            cnt         = 1,
            arg1        = dnaSetDbData.itemDbId.ToString(),
            arg2        = dnaCodeDbData.pieceNo.ToString()
        };

            ClientResource.Post(
                ClientResource.GetUri(
                    "/players/{0}/items/useItem",
                    _clientLogic._accountClData._playerId
                ),
                useItemParam,
                ( res ) => {
                    var resData = JsonReader.Deserialize<Entity.UnifiedChanged>( res.recvString ); 

                    _clientLogic._normalItemMgr.UpdateNormalItems( 
                        resData.normalItemStacks,
                        resData.itemActivityStatus
                    );

                    // The piece count is taken from the first returned item stack.
                    var userPiece = resData.normalItemStacks[ 0 ];
                    int userPieceCnt = userPiece.now;

                    // The new trap count is the view's previous count plus one, not a value from
                    // the server.
                    int trapCnt = args._dnaCodeCvData._trapCount + 1;

                    // Records the trap locally after the server reply.
                    _clientLogic._dnaCodeMgr.AddTrap( setId, dnaCodeDbId );

                    ClCvEventMgr.SendResSetTrapEvent(
                        new ClCvEventMgr.ResSetTrapEventArgs( trapCnt, userPieceCnt )
                    );
                }
            );
    }

    // トラップの数を要求
    private void HandleReqTrapCountEvent( EventArgs eventArgs ){
        var itemCount = _clientLogic._normalItemMgr.GetItemCount( 3 );
        ClCvEventMgr.SendResTrapCountEvent( 
            new ClCvEventMgr.ResTrapCountEventArgs( itemCount )
        );
    }
    
    private void HandleReqKaizinCardCollectionDataEvent( EventArgs eventArgs ){
        // Passes the client's set of card definition ids to the view.
        ClCvEventMgr.SendResKaizinCardCollectionDataEvent(
            new ClCvEventMgr.ResKaizinCardCollectionDataEventArgs(  
                                _clientLogic._cardDefIdHashSet 
            )
        );
    }

}
