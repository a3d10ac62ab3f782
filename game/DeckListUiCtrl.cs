/*
 * Shows the deck list panel, with one DeckContentsUiCtrl entry per deck, taken from a prefab
 * loader. ActivateAndUpdateUi copies the given decks into a local list and rebuilds the entries
 * from it. Closing only deactivates the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

public class DeckListUiCtrl : UiCtrl {

    public PrefabLoader _DeckContentsUiPl;

    #region 로컬 변수

    /// <summary>
    /// Local copy of the decks last shown; it is cleared and refilled on each ActivateAndUpdateUi
    /// call.
    /// </summary>
    List<DeckCvData> _deckCvDataList = new List<DeckCvData>();
    List<GameObject> _deckContentsUiList = new List<GameObject>();

    #endregion

    #region IUiInterface에 구현된 함수
    
    public override void Init(IUiInitData initData = null)
    {
        base.Init( initData );
        _uiId = UiId.DeckManage_SubDeckListUi;
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
    }

    public override void Uninit()
    {
        base.Uninit();
    }

    #endregion

    public void ActivateAndUpdateUi( List<DeckCvData> deckCvDataList )
    {
        Activate();

        _deckCvDataList.Clear();
        _deckCvDataList.AddRange( deckCvDataList );
        UpdateUi( _deckCvDataList );
        _isLoaded = true;
    }

    public override void Activate()
    {
        base.Activate();
    }
    
    public void UpdateUi( List<DeckCvData> deckCvDataList )
    {
        // Asks the loader for as many instances as there are decks and fills _deckContentsUiList
        // with them. Any extra instances in the list are deactivated below.
        _DeckContentsUiPl.GetGoList( deckCvDataList.Count, _deckContentsUiList );
        for( int ii = 0; ii < _deckContentsUiList.Count; ii++ ) {

            GameObject deckContentsUiGo = _deckContentsUiList[ii];
            DeckContentsUiCtrl deckContentsUiCtrl = deckContentsUiGo.GetComponent<DeckContentsUiCtrl>();
            if( ii < deckCvDataList.Count ) {

                DeckCvData deckCvData = deckCvDataList[ii];

                // Init runs again on every update, so each entry re-caches its thumbnail
                // controllers before it is filled. Each entry also gets the total deck count,
                // which its copy button checks against the limit.
                deckContentsUiCtrl.Init();
                deckContentsUiCtrl.ActivateAndUpdateUi( deckCvData, deckCvDataList.Count );
            }
            else {

                deckContentsUiCtrl.Deactivate();
            }
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();
    }

    #region 버튼 이벤트 핸들러

    public void HandleClickCloseBt()
    {
        Deactivate();
    }

    #endregion
}
