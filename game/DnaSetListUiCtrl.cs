/*
 * Lists every DNA set from the DNA set database, marks one as selected, and shows the name and
 * description of its card. UpdateUi builds one DnaSetContentsUiCtrl per set and picks the entry
 * whose id matches the saved active set. ProcessDnaSetContent moves the selection marker,
 * refreshes the info labels and saves the new active set id. Selection is kept only as an index
 * into the database list, so the code relies on DnaSetDbMgr returning the sets in the same order
 * on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DnaSetListUiCtrl : UiCtrl
{
    // Inspector向け.
    public PrefabLoader _DnaSetContentsUiPl;
    public DnaSetListPageIndicator _PageIndicatorUiCtrl;

    public UILabel _DnaSetInfoNameLb;   //DNAセット名
    public UILabel _DnaSetInfoDescLb;   //DNAセット説明

    //データ.
    private DnaCvData _dnaCvData;
    private List<GameObject> _dnaSetContentsUiList = new List<GameObject>();
    /// <summary>
    /// -1 means nothing is selected. Any other value is an index into both _dnaSetContentsUiList
    /// and the database set list.
    /// </summary>
    private int _selectedDnaSetIndex = -1;
    
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        CvEventMgr.HandleClickDnaSetEvent += HandleClickDnaSetEvent;
    }

    /// <summary>
    /// 終了処理.
    /// </summary>
    public override void Uninit()
    {
        base.Uninit();
    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();

        CvEventMgr.HandleClickDnaSetEvent -= HandleClickDnaSetEvent;
    }

    public void ActivateAndUpdateUi(DnaCvData dnaCvData)
    {
        // The index is cleared before UpdateUi runs. Otherwise a set picked in an earlier
        // activation would carry over when the saved id matches no set.
        _selectedDnaSetIndex = -1;
        _dnaCvData = dnaCvData;
        
        _DnaSetInfoNameLb.text = string.Empty;
        _DnaSetInfoDescLb.text = string.Empty;
        Activate();
        UpdateUi(_dnaCvData);
    }

    public void UpdateUi(DnaCvData cvData)
    {
        var DnaSetDbDataList = new List<DnaSetDbData>();
        DnaSetDbMgr.Instance.GetDnaSetDbDataList(DnaSetDbDataList);
        // The loop below indexes DnaSetDbDataList by the count of this list. It therefore expects
        // GetGoList to return exactly one object per set.
        _DnaSetContentsUiPl.GetGoList(DnaSetDbDataList.Count, _dnaSetContentsUiList);

        int dnaSetDbId = ClCvCommonInterface.Instance._clCtrl.GetActivateDnaSetDbId();

        for (int index = 0; index < _dnaSetContentsUiList.Count; index++)
        {
            // DnaSet情報.
            var dnaSetDbData = DnaSetDbDataList[index];
            DnaGetState dnaGetState = cvData.GetDnaGetState(dnaSetDbData.id);

            // 初期値.
            if (dnaSetDbId == dnaSetDbData.id)
            {
                _selectedDnaSetIndex = index;
            }

            // DnaSet.
            var dnaSetContentsCvData = new DnaSetContentsCvData()
            {
                _index = index,
                _dnaSetDbId = dnaSetDbData.id,
                _dnaGetState = dnaGetState
            };

            var dnaSetContentsUiCtrl = _dnaSetContentsUiList[index].GetComponent<DnaSetContentsUiCtrl>();
            // Init runs on every refresh. DnaSetContentsUiCtrl guards its own one-time setup.
            dnaSetContentsUiCtrl.Init(null);
            dnaSetContentsUiCtrl.ActivateAndUpdateUi(dnaSetContentsCvData);
        }

        //セットDNAの内容
        ProcessDnaSetContent(_selectedDnaSetIndex, _selectedDnaSetIndex);
    }

    /// <summary>
    /// Example: oldIndex 2 and newIndex 5 clear the marker on entry 2 and mark entry 5. The labels
    /// then show the card of set 5, and set 5's id is saved as the active set.
    /// </summary>
    private void ProcessDnaSetContent(int oldIndex, int newIndex)
    {
        if (oldIndex != -1)
        {
            var oldDnaSetUiCtrl = _dnaSetContentsUiList[oldIndex].GetComponent<DnaSetContentsUiCtrl>();
            oldDnaSetUiCtrl.SetSelected(false);
        }

        if (newIndex != -1)
        {
            var newDnaSetUiCtrl = _dnaSetContentsUiList[newIndex].GetComponent<DnaSetContentsUiCtrl>();
            newDnaSetUiCtrl.SetSelected(true);
            _selectedDnaSetIndex = newIndex;

            // The database list is fetched again because only the index is kept. The set's card
            // supplies the name and description captions, and the set's id is then saved as the
            // active one.
            var DnaSetDbDataList = new List<DnaSetDbData>();
            DnaSetDbMgr.Instance.GetDnaSetDbDataList(DnaSetDbDataList);
            var dnaSetDbData = DnaSetDbDataList[_selectedDnaSetIndex];
            var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(dnaSetDbData.itemDbId);

            _DnaSetInfoNameLb.text = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
            _DnaSetInfoDescLb.text = CapDbMgr.GetCap(kaizinCardDbData.bgCapId);

            // Save.
            ClCvCommonInterface.Instance._clCtrl.SetActivateDnaSetDbId(dnaSetDbData.id);
        }
    }

    //---------------------------------------------------------------------
    // Eventハンドラ.
    //---------------------------------------------------------------------
    private void HandleClickDnaSetEvent(object eventSender, EventArgs eventArgs)
    {
        var e = eventArgs as CvEventMgr.ClickDnaSetEventArgs;

        // The event's _index is the position assigned in UpdateUi. Clicking the already selected
        // set gives old and new the same value.
        ProcessDnaSetContent(_selectedDnaSetIndex, e._index);
    }

    //---------------------------------------------------------------------
    // 誘導ハンドラ.
    //---------------------------------------------------------------------
    public void HandleClickLeftBt()
    {
    }

    public void HandleClickRightBt()
    {
    }

    public void HandleClickDetailInfoBt()
    {
        // Without a selection, the detail button does nothing.
        if (_selectedDnaSetIndex != -1)
        {
            var DnaSetDbDataList = new List<DnaSetDbData>();
            DnaSetDbMgr.Instance.GetDnaSetDbDataList(DnaSetDbDataList);
            var dnaSetDbData = DnaSetDbDataList[_selectedDnaSetIndex];

            // The card data is built from the set's item id. The detail popup is queued for the
            // current scene's id.
            KaizinCardDataCv kaizinCardDataCv = new KaizinCardDataCv(0, dnaSetDbData.itemDbId);

            PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, kaizinCardDataCv);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));
        }
    }
}
