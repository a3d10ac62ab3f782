/*
 * Shows one saved deck as a list entry: its name, its cost used against its cost capacity, up to
 * three card thumbnails, and whether it is the deck in use. It also handles the entry's copy,
 * edit, delete and use buttons. Init must run before ActivateAndUpdateUi, because UpdateUi reads
 * the thumbnail controllers that Init caches. The deck and the deck count stored by
 * ActivateAndUpdateUi are what the button handlers later act on. Copy, delete and use send
 * requests through ClCvEventMgr. Their callbacks then send CvEventMgr update events, so the owning
 * scene rebuilds the list.
 */
using UnityEngine;
using static Entity;

public class DeckContentsUiCtrl : UiCtrl {

    public UILabel _DeckNameLb;
    public UILabel _CostLb;
    public PrefabSlot[] _KaizinCardThumbUiPsList;

    public GameObject _UseDeckBt;
    public GameObject _UsingDeckUi;

    #region 로컬 변수

    /// <summary>
    /// Thumbnail controllers cached from the prefab slots by Init, in slot order; UpdateUi fills
    /// and hides them by index.
    /// </summary>
    KaizinCardInfoThumbUiCtrl[] _KaizinCardThumbUiCtrlList = new KaizinCardInfoThumbUiCtrl[3];

    /// <summary>
    /// Deck shown by this entry; the button handlers read its index, name and current-deck flag.
    /// </summary>
    DeckCvData _deckCvData;

    /// <summary>
    /// Total number of decks in the list, used by HandleClickCopyDeckBt to refuse copies past the
    /// limit.
    /// </summary>
    int _deckCount;

    #endregion

    #region IUiInterface에 구현된 함수

    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        for( int ii = 0; ii < _KaizinCardThumbUiPsList.Length; ii++ ) {

            PrefabSlot kaizinCardThumbUiPs = _KaizinCardThumbUiPsList[ii];
            // Each slot's prefab instance must carry a KaizinCardInfoThumbUiCtrl, or the Init call
            // that follows fails on null.
            _KaizinCardThumbUiCtrlList[ii] = kaizinCardThumbUiPs._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
            _KaizinCardThumbUiCtrlList[ii].Init();
        }
    }

    #endregion
    /// <summary>
    /// Stores the deck and count before UpdateUi runs, so the button handlers act on the deck that
    /// is displayed.
    /// </summary>
    public void ActivateAndUpdateUi(DeckCvData cvData, int deckCount)
    {
        _deckCvData = cvData;
        _deckCount = deckCount;
        Activate();
        UpdateUi(_deckCvData);
    }

    public void UpdateUi( DeckCvData deckCvData )
    {
        // Index 0 is the main deck and shows a fixed caption instead of its stored name;
        // HandleClickDeleteDeckBt also refuses to delete it.
        if( deckCvData._deckIndex == 0 ) {

            _DeckNameLb.text = CapDbMgr.GetCap( "default_deck" );
        }
        else {

            _DeckNameLb.text = deckCvData._deckName;
        }

        //팀 코스트 설정 : 비용 + 장착템비용

        #region 코스트 확인
        var __playerLv = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel();
        // Capacity is the level's base cost plus the cost of equipped items, plus each card's
        // _addMaxBcByOpt bonus. For example, base 30 with 5 from items and cards costing 10 and 8
        // with bonuses 2 and 0 gives 18 used against 37.
        var __lookVo = LevelDbMgr.Instance.GetLevelDataDbByLv(__playerLv);
        int __recvBc = __lookVo.cost + ClCvCommonInterface.Instance._clCtrl.GetEquipedItemBc();
        int __usedBc = 0;
        foreach (KaizinCardDataCv _cardData in deckCvData._kaizinCardDataCvList)
        {
            __usedBc += _cardData._cost;
            __recvBc += _cardData._addMaxBcByOpt;
        }
        _CostLb.text = CapDbMgr.GetCap("string_slash_string_no_space", __usedBc, __recvBc );
        #endregion

        //카이진 최대 3개의 썸네일을 보여준다.
        for( int ii = 0; ii < _KaizinCardThumbUiCtrlList.Length; ii++ ) {

            KaizinCardInfoThumbUiCtrl kaizinCardInfoThumbUiCtrl = _KaizinCardThumbUiCtrlList[ii].GetComponent<KaizinCardInfoThumbUiCtrl>();
            // Slots past the end of the card list are deactivated, so a deck with one card shows
            // one thumbnail and hides the other two.
            if( ii < deckCvData._kaizinCardDataCvList.Count ) {
                
                //리더 전용 테두리 출력안하도록 false 설정.
                KaizinCardDataCv kaizinCardDataCv = deckCvData._kaizinCardDataCvList[ii];
                // Clears these flags on the shared card data object itself before it is handed to
                // the thumbnail, so the change is visible to anything else holding that object.
                kaizinCardDataCv._isEquipped = false;
                kaizinCardDataCv._isLinkedByDeck = false;

                kaizinCardInfoThumbUiCtrl.ActivateAndUpdateUi( kaizinCardDataCv );
            }
            else {

                kaizinCardInfoThumbUiCtrl.Deactivate();
            }
        }

        //curDeckUi : 사용중 or 사용하기 
        if( deckCvData._isCurDeck ) {

            NGUITools.SetActive( _UseDeckBt, false );
            NGUITools.SetActive( _UsingDeckUi, true );
        }
        else {

            NGUITools.SetActive( _UseDeckBt, true );
            NGUITools.SetActive( _UsingDeckUi, false );
        }

        //장비 해제 : 함부로 해제하면 게임데이터 문제가 생길것 같아 false로만 막아둠.
        for( int ii = 0; ii < _KaizinCardThumbUiPsList.Length; ii++ ) {
            
            // Hides the equip UI on every slot, including slots deactivated above; slots without
            // the controller are skipped.
            PrefabSlot prefabSlot = _KaizinCardThumbUiPsList[ii];
            KaizinCardInfoThumbUiCtrl kaizinCardInfoThumbUiCtrl = prefabSlot._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
            if( kaizinCardInfoThumbUiCtrl != null )
                kaizinCardInfoThumbUiCtrl.SetEquipUiVisible( false );
        }
    }

    #region 버튼 이벤트 핸들러

    public void HandleClickCopyDeckBt()
    {
        // Five is the deck cap; with five decks listed, a copy is refused before any popup opens.
        if( _deckCount >= 5 ) {

            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( CapDbMgr.GetCap( "over_saved_deck_count" ) );
            return;
        }
        
        string popUpTitle = CapDbMgr.GetCap( "input_deck_name" );       
       
        // Opens the name-input popup (true enables the input field). Its confirm response carries
        // the new name, which is then sent with the source deck index as a copy request.
        CvEventMgr.SendReqActivateDeckPopUpUiEvent( new CvEventMgr.ReqActivateDeckPopUpUiEventArgs( _deckCvData._deckIndex, popUpTitle, true ), 
        ( System.EventArgs eventAgs ) => {

            CvEventMgr.ResActivateDeckPopUpUiEventArgs reqActivateDeckPopUpUiEventArgs = eventAgs as CvEventMgr.ResActivateDeckPopUpUiEventArgs;

            //복사
            ClCvEventMgr.SendReqCopyDeckEvent( new ClCvEventMgr.ReqCopyDeckEventArgs( _deckCvData._deckIndex, reqActivateDeckPopUpUiEventArgs._newDeckName ),
                ( System.EventArgs resEventArgs ) => {

                    ClCvEventMgr.ResCopyDeckEventArgs resCopyDeckEventArgs = resEventArgs as ClCvEventMgr.ResCopyDeckEventArgs;
                    // Only a successful copy triggers a list refresh; any other code shows an
                    // error popup and the list stays as it is.
                    if( resCopyDeckEventArgs._errorCode == ClientErrorCode.Success ) {

                        CvEventMgr.SendUpdateDeckListEvent( null );
                    }
                    else {

                        ClientViewFunc.ActivateErrorPopUpUi( resCopyDeckEventArgs._errorCode );
                    }                    
                } );            
        } );        
    }

    public void HandleClickEditDeckBt()
    {
        CvEventMgr.SendEditDeckEvent( new CvEventMgr.EditDeckEventArgs( _deckCvData ) );
    }

    public void HandleClickDeleteDeckBt()
    {
        //메인팀은 삭제 불가
        if( _deckCvData._deckIndex == 0 ) {

            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( CapDbMgr.GetCap( "main_deck_can_not_deleted" ) );
            return;
        }

        //사용중인 팀은 삭제 불가.
        if( _deckCvData._isCurDeck ) {

            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( CapDbMgr.GetCap( "active_deck_can_not_deleted" ) );
            return;
        }

        // Builds a two-button confirm popup: confirm sends the delete request and refreshes the
        // list when it answers, and cancel has no callback.
        System.Collections.Generic.List<BtData> btDataList = new System.Collections.Generic.List<BtData>();
        btDataList.Add( new BtData( "confirm", ( CallbackType )( () => {

            ClCvEventMgr.SendReqDeleteDeckEvent( new ClCvEventMgr.ReqDeleteDeckEventArgs(_deckCvData._deckIndex),
                ( System.EventArgs eventArgs ) => {

                    CvEventMgr.SendUpdateDeckListEvent( null );
                } );

        } ), true, false ) );

        btDataList.Add( new BtData( "cancel", null, true, false ) );

        string msg = CapDbMgr.GetCap( "delete_deck", _deckCvData._deckName );
        PopUpUiData popUpUiData = new MsgPopUpUiData( UiId.PopUpUi_Msg, msg, btDataList, MsgPopUpUiType.CloseByTouch, null, false );
        CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( popUpUiData, null ) );        
    }

    public void HandleClickUseDeckBt()
    {
        // The response is not inspected; both the deck list and the current deck are refreshed
        // once the request answers.
        ClCvEventMgr.SendReqUseDeckEvent( new ClCvEventMgr.ReqUseDeckEventArgs( _deckCvData._deckIndex ),
        ( System.EventArgs resEventArgs ) => {

            CvEventMgr.SendUpdateDeckListEvent( null );
            CvEventMgr.SendUpdateCurDeckEvent( null );
        });  
    }    
    #endregion
}
