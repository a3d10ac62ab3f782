/*
 * Name-input and message popup used when copying a deck. It caps the input length and shows the
 * current length against the cap. On confirm it checks the name when input is enabled, then sends
 * a response event with the deck index and the typed text, and closes. The copy handler in
 * DeckContentsUiCtrl receives that response and sends the copy request.
 */
using UnityEngine;

public class DeckPopUpUiCtrl : PopUpUiCtrl {

    public UILabel _MsgLb;    
    public UILabel _titleLb;

    public UILabel _curNameDeckCountLb;

    public UIInput _DeckIn;

    private DeckPopUpUiData _uiData;
    #region Unity 제공 함수

    void Awake() {

        AwakeUi( UiId.PopUpUi_DeckCopy );
    }

    #endregion

    #region PopUpUiCtrl에 구현된 함수.

    public override void ActivateAndUpdateUi( PopUpUiData uiData, CallbackType deactivateCb = null )
    {
        base.ActivateAndUpdateUi( uiData, deactivateCb );

        // The input cap is set on each activation, before UpdateUi reads it for the message.
        _DeckIn.maxChars = ClientViewConst._data.MaxNameDeckCount;

        _uiData = uiData as DeckPopUpUiData;

        LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData( _uiData._leaderId );
        // Leader data comes from the leader id carried by DeckPopUpUiData, so the popup needs that
        // id to be valid.
        KaizinType kaizenType = KaizinTypeDbMgr.GetKaizinType( leaderDbData.kaizinTypeId );

        NGUITools.SetActive( _DeckIn.gameObject, _uiData._isInputActive );
        // The input is cleared on each opening, so a name typed in an earlier copy does not carry
        // over.
        _DeckIn.text = string.Empty;
        UpdateUi( kaizenType, _uiData._msg, _uiData._isInputActive );
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
    }

    public void UpdateUi( KaizinType kaizinType, string msg, bool isInputActive )
    {
        // Labels change only when input is enabled; otherwise the title and message keep whatever
        // they showed before.
        if( isInputActive ) {


            _titleLb.text = CapDbMgr.GetCap( "deck_copy" );
            NGUITools.SetActive( _curNameDeckCountLb.gameObject, true );
            string maxCount = CapDbMgr.GetCap( "max_letter_count", _DeckIn.maxChars );

            System.Text.StringBuilder sb = new System.Text.StringBuilder( 1024 );
            sb.AppendFormat( "{0} ({1})", msg, maxCount );
            _MsgLb.text = sb.ToString();
        } 
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();
    }

    #endregion

    #region 버튼 이벤트 핸들러

    public virtual void HandleClickConfirmBt()
    {
        // An empty name is refused only when the input is shown; with input hidden, the text sent
        // is the cleared input.
        if( _uiData._isInputActive && string.IsNullOrEmpty( _DeckIn.text ) ) {

            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( CapDbMgr.GetCap( "input_deck_name" ) );
            return;
        }

        CvEventMgr.SendResActivateDeckPopUpUiEvent( new CvEventMgr.ResActivateDeckPopUpUiEventArgs( _uiData._deckIndex, _DeckIn.text ) );
        Deactivate();
    }

    public void HandleClickCancelBt()
    {
        Deactivate();
    }

    #endregion

    #region UIInput Event 처리
    public void OnInput()
    {
        UpdateCurCommentLetterCount();
    }

    private void UpdateCurCommentLetterCount()
    {
        // Shows the typed length against the cap; for example, three letters typed under a cap of
        // 12 passes 3 and 12 to the caption.
        _curNameDeckCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space", _DeckIn.text.Length, ClientViewConst._data.MaxNameDeckCount );
    }

    #endregion

    public override void Reset()
    {
        base.Reset();

        // Resets the counter to zero used, matching the input that ActivateAndUpdateUi clears.
        _curNameDeckCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space", 0, ClientViewConst._data.MaxNameDeckCount );
    }
}

/// <summary>
/// Popup data for DeckPopUpUiCtrl: which deck, whose leader, the message, and whether the name
/// input is shown.
/// </summary>
public class DeckPopUpUiData : PopUpUiData
{
    public int _deckIndex;
    public long _leaderId;
    public string _msg;
    public bool _isInputActive;
    public DeckPopUpUiData( int deckIndex, long leaderId, string msg, bool isInputActive ) : base( UiId.PopUpUi_DeckCopy, false )
    {
        _deckIndex = deckIndex;
        _leaderId = leaderId;
        _msg = msg;
        _isInputActive = isInputActive;
    }
}
