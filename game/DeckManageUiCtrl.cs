/*
 * Scene controller for deck management; it switches between the deck list panel and the deck edit
 * panel. It registers handlers on CvEventMgr for edit, list update, current-deck update and popup
 * requests, which the list entries and the popup raise. Each switch first fetches data through an
 * ClCvEventMgr request, then deactivates one panel and fills the other in the callback.
 * DeckManageUiData, passed on scene entry, decides whether the scene opens on the editor or on the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;
using System;

public class DeckManageUiCtrl : SceneUiCtrl {

    public DeckListUiCtrl _DeckListUiCtrl;
    public EditDeckUiCtrl _EditDeckUiCtrl;

    /// <summary>
    /// Leader data cached after the first fetch in HandleReqActivateDeckPopUpUiEvent, so later
    /// popups skip the request.
    /// </summary>
    private LeaderDataCv _leaderDataCv;

    #region Unity 제공 함수

    void Awake() {

        AwakeUi( UiId.DeckManageSceneUi );
    }

    #endregion

    #region IUiInterface에 구현된 함수.

    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );
        
        _DeckListUiCtrl.Init();
        _EditDeckUiCtrl.Init();        
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Handlers are assigned with =, so each replaces whatever delegate was set on that static
        // slot before.
        CvEventMgr.HandleEditDeckEvent = HandleEditDeckEvent;
        CvEventMgr.HandleUpdateDeckListEvent = HandleUpdateDeckListEvent;
        CvEventMgr.HandleUpdateCurDeckEvent = HandleUpdateCurDeckEvent;
        CvEventMgr.HandleReqActivateDeckPopUpUiEvent = HandleReqActivateDeckPopUpUiEvent;
    }

    public override void Uninit()
    {
        base.Uninit();
    }

    public override void ActivateAndUpdateAfterMove( IUiData uiData )
    {        
        base.ActivateAndUpdateAfterMove( uiData );

        DeckManageUiData deckManageUiData = uiData as DeckManageUiData;
        // When the scene is entered asking for the edit panel, the current deck is loaded into the
        // editor; any other or missing data opens the list.
        if( deckManageUiData != null && deckManageUiData._initUiId == UiId.DeckManage_SubEditDeckUi )
        {
            ClCvEventMgr.SendReqDeckListEvent( null, ( System.EventArgs eventArgs ) => {
                ClCvEventMgr.ResDeckListEventArgs resDeckListEventArgs = eventArgs as ClCvEventMgr.ResDeckListEventArgs;

                // Falls back to deck index 0 when no deck in the response is flagged as current.
                int curDeckIndex = 0;
                foreach( DeckCvData deckData in resDeckListEventArgs._deckCvDataList ) {
                    if( deckData._isCurDeck ) {
                        curDeckIndex = deckData._deckIndex;
                        break;
                    }
                }

                // A second request fetches the editable data of that deck; the list panel is
                // hidden only once it answers.
                ClCvEventMgr.SendReqEditDeckDataEvent( new ClCvEventMgr.ReqEditDeckDataEventArgs( curDeckIndex ), ( EventArgs resEventArgs ) => {
                    ClCvEventMgr.ResEditDeckDataEventArgs resEditDeckDataEventArgs = resEventArgs as ClCvEventMgr.ResEditDeckDataEventArgs;

                    _DeckListUiCtrl.Deactivate();
                    _EditDeckUiCtrl.ActivateAndUpdateUi( resEditDeckDataEventArgs._deckCvData, resEditDeckDataEventArgs._kaizinCardDataCvList );
                });
            });
        }        
        else
        {
            _DeckListUiCtrl.Deactivate();
            _EditDeckUiCtrl.Deactivate();
            ActivateAndUpdateDeckListUi();
        }
    }

    public override void Activate()
    {
        base.Activate();
    }

    public void UpdateUi()
    {
    }

    public override void Deactivate()
    {        
        base.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // Escape goes back to the home UI only when the root allows it and the list, not the
        // editor, is on screen. With the editor open, escape does not leave the scene from here.
        if( GetRootUiCtrl().CanMoveUiByEscapeKey() && _DeckListUiCtrl.IsActive() && !_EditDeckUiCtrl.IsActive()) {

            CvEventMgr.SendMoveUiEvent( this, new CvEventMgr.MoveUiEventArgs( UiId.HomeUi, null, null ) );
        }    
    }

    #endregion

    #region 로컬 함수

    /// <summary>
    /// Shared by scene entry and the list-update and current-deck handlers, so every refresh
    /// refetches the whole list.
    /// </summary>
    private void ActivateAndUpdateDeckListUi()
    {
        //팀편성 리스트를 서버에서 가져오도록 한다.
        ClCvEventMgr.SendReqDeckListEvent( null, ( System.EventArgs eventArgs ) => {
            ClCvEventMgr.ResDeckListEventArgs resDeckListEventArgs = eventArgs as ClCvEventMgr.ResDeckListEventArgs;

            // The bottom menu is turned back on if it is hidden before the list is shown.
            if( GetRootUiCtrl()._bottomMenuUiCtrl.IsActive() == false ) {

                CvEventMgr.SendSetActiveBottomMenuUiEvent( new CvEventMgr.SetActiveBottomMenuUiEventArgs( true ) );
            }
            
            _EditDeckUiCtrl.Deactivate();
            _DeckListUiCtrl.ActivateAndUpdateUi( resDeckListEventArgs._deckCvDataList );
        } );
    }

    private void HandleReqActivateDeckPopUpUiEvent( System.EventArgs eventArgs )
    {
        CvEventMgr.ReqActivateDeckPopUpUiEventArgs reqActivateDeckPopUpUiEventArgs = eventArgs as CvEventMgr.ReqActivateDeckPopUpUiEventArgs;

        PopUpUiData popUpUiData = null;

        // With leader data cached, the popup data is built right away from the deck index, message
        // and input flag of the request.
        if( _leaderDataCv != null ) {

            popUpUiData = new DeckPopUpUiData( reqActivateDeckPopUpUiEventArgs._deckIndex, _leaderDataCv._leaderId, reqActivateDeckPopUpUiEventArgs._msg, reqActivateDeckPopUpUiEventArgs._isInputActive );
        }
        else {
            // Without a cache, the leader data is requested and stored in _leaderDataCv for later
            // calls, and the popup data is built in the callback.
            ClCvEventMgr.SendReqLeaderDataCvEvent( null, ( EventArgs resEventArgs ) => {
                ClCvEventMgr.ResLeaderDataCvEventArgs resLeaderDataCvEventArgs = resEventArgs as ClCvEventMgr.ResLeaderDataCvEventArgs;
                _leaderDataCv = resLeaderDataCvEventArgs._leaderDataCv;
                popUpUiData = new DeckPopUpUiData( reqActivateDeckPopUpUiEventArgs._deckIndex, _leaderDataCv._leaderId, reqActivateDeckPopUpUiEventArgs._msg, reqActivateDeckPopUpUiEventArgs._isInputActive );
            });
        } 
        
        CvEventMgr.SendActivatePopUpEvent( new CvEventMgr.ActivatePopUpEventArgs( popUpUiData ) );
    }         

    #region 팀편성 이벤트 핸들러

    private void HandleEditDeckEvent( System.EventArgs eventArgs )
    {
        CvEventMgr.EditDeckEventArgs editDeckEventArgs = eventArgs as CvEventMgr.EditDeckEventArgs;

        // Loads edit data for the deck picked in the list entry, then replaces the list panel with
        // the editor.
        ClCvEventMgr.SendReqEditDeckDataEvent( new ClCvEventMgr.ReqEditDeckDataEventArgs( editDeckEventArgs._deckCvData._deckIndex ), ( EventArgs resEventArgs ) => {
            ClCvEventMgr.ResEditDeckDataEventArgs resEditDeckDataEventArgs = resEventArgs as ClCvEventMgr.ResEditDeckDataEventArgs;

            _DeckListUiCtrl.Deactivate();
            _EditDeckUiCtrl.ActivateAndUpdateUi( resEditDeckDataEventArgs._deckCvData, resEditDeckDataEventArgs._kaizinCardDataCvList );
        } );
    }

    private void HandleUpdateDeckListEvent( System.EventArgs eventArgs )
    {
        ActivateAndUpdateDeckListUi();
    }

    private void HandleUpdateCurDeckEvent( System.EventArgs eventArgs )
    {
        // The response is not used; once the current-deck request answers, the list is refetched
        // so the in-use marker moves.
        ClCvEventMgr.SendReqGetCurDeckEvent( null, ( System.EventArgs resEventArgs ) =>
        {
            ActivateAndUpdateDeckListUi();
        });
    }

    #endregion

    #region 버튼 이벤트 핸들러

    public void HandleClickEditDeckBt()
    {
    }

    #endregion

    #endregion

    #region 테스트 코드
    protected override void InitForTest()
    {
        base.InitForTest();

        // Test stubs replace the request handlers with fixed responses. The current deck is index
        // 0 with a single card.
        ClCvEventMgr.HandleReqGetCurDeckEvent = ( System.EventArgs eventArgs ) => {
            List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();            
            kaizinCardDataCvList.Add( new KaizinCardDataCv( 1L, 1, true, null ) );            

            DeckCvData deckCvData = new DeckCvData( 0, string.Empty, 1, kaizinCardDataCvList, true );
            ClCvEventMgr.SendResGetCurDeckEventEvent( new ClCvEventMgr.ResGetCurDeckEventArgs( deckCvData ) );
        };


        // Three stub decks, indices 0 to 2, each with one card; only index 0 is flagged as
        // current.
        ClCvEventMgr.HandleReqDeckListEvent = ( System.EventArgs eventArgs ) => {
            List<DeckCvData> deckCvDataList = new List<DeckCvData>();

            List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();            
            kaizinCardDataCvList.Add( new KaizinCardDataCv( 1L, 1, true, null ) );
            DeckCvData deckCvData = new DeckCvData( 0, string.Empty, 1, kaizinCardDataCvList, true );
            deckCvDataList.Add( deckCvData ); 

            List<KaizinCardDataCv> kaizinCardDataCvList1 = new List<KaizinCardDataCv>();            
            kaizinCardDataCvList1.Add( new KaizinCardDataCv( 1L, 1, true, null ) );            
            DeckCvData deckCvData1 = new DeckCvData( 1, string.Empty, 1, kaizinCardDataCvList1, false );
            deckCvDataList.Add( deckCvData1 );

            List<KaizinCardDataCv> kaizinCardDataCvList2 = new List<KaizinCardDataCv>();            
            kaizinCardDataCvList2.Add( new KaizinCardDataCv( 1L, 1, true, null ) );            
            DeckCvData deckCvData2 = new DeckCvData( 2, string.Empty, 1, kaizinCardDataCvList2, false );
            deckCvDataList.Add( deckCvData2 );
            
            ClCvEventMgr.SendResDeckListEventEvent( new ClCvEventMgr.ResDeckListEventArgs( deckCvDataList ) );
        };        

        ClCvEventMgr.HandleReqEditDeckDataEvent = ( System.EventArgs eventArgs ) => {            
            List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();            
            kaizinCardDataCvList.Add( new KaizinCardDataCv( 1L, 10000010, true, null ) );

            DeckCvData deckCvData = new DeckCvData( 0, string.Empty, 1, kaizinCardDataCvList, true );
            ClCvEventMgr.SendResEditDeckDataEvent( new ClCvEventMgr.ResEditDeckDataEventArgs( deckCvData, kaizinCardDataCvList ) );
        };
        
        // Init runs after the stubs are installed, so requests made during setup reach these
        // handlers.
        Init();
    }
    #endregion
}

/// <summary>
/// Scene entry data naming which sub UI DeckManageUiCtrl should open first.
/// </summary>
public class DeckManageUiData : IUiData
{
    public UiId _initUiId { get; private set; }

    public DeckManageUiData( UiId initUiId )
    {
        _initUiId = initUiId;
    }
}
