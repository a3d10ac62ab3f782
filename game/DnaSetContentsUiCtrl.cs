/*
 * Draws one DNA set entry in the set list: a card thumbnail, a caption for how far the set has
 * been collected, and a selected marker. DnaSetListUiCtrl builds the data, calls Init and
 * ActivateAndUpdateUi, and later moves the selection through SetSelected. Clicking an entry whose
 * state is not None raises the click-DNA-set event, which both list controllers handle.
 */
using UnityEngine;

public class DnaSetContentsUiCtrl : UiCtrl
{
    // Inspector向け.
    public PrefabSlot _KaizinCardThumbUiPs;
    private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;
    public UILabel _DnaGetStateLb;
    public GameObject _SelectedUi;

    //データ.
    private DnaSetContentsCvData _dnaSetContentsCvData;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // The guard matters because DnaSetListUiCtrl calls Init on every list refresh. With it,
        // the thumbnail controller is fetched and initialised only once.
        if (_kaizinCardThumbUiCtrl == null)
        {
            _kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
            _kaizinCardThumbUiCtrl.Init(null);
        }
    }

    public void ActivateAndUpdateUi(DnaSetContentsCvData dnaSetContentsCvData)
    {
        _dnaSetContentsCvData = dnaSetContentsCvData;
        Activate();
        UpdateUi(_dnaSetContentsCvData);
    }

    public void UpdateUi(DnaSetContentsCvData dnaSetContentsCvData)
    {
        var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetContentsCvData._dnaSetDbId);

        string dnaGetState = string.Empty;
        // Maps the collection state to the caption key that is looked up further down.
        switch (dnaSetContentsCvData._dnaGetState)
        {
            case DnaGetState.None:
                dnaGetState = "get_no_dna_code";
                break;
            case DnaGetState.Getting:
                dnaGetState = "getting_dna_code";
                break;
            case DnaGetState.Complete:
                dnaGetState = "dna_complete";
                break;
            default:
                break;
        }

        _kaizinCardThumbUiCtrl.UpdateUi(dnaSetDbData.itemDbId);
        // Only sets with nothing collected get the portrait color applied to their thumbnail.
        if (dnaSetContentsCvData._dnaGetState == DnaGetState.None)
        {
            _kaizinCardThumbUiCtrl.UpdateColor(ClientViewConst._colorSetting._dnaSetPortraitColor);
        }
        _DnaGetStateLb.text = CapDbMgr.GetCap(dnaGetState);

        NGUITools.SetActive(_SelectedUi, dnaSetContentsCvData._isSelected);
    }

    //---------------------------------------------------------------------
    // 誘導ハンドラ.
    //---------------------------------------------------------------------
    public void OnClick()
    {
        // Sets in the None state cannot be picked: the click plays no sound and sends no event.
        if (_dnaSetContentsCvData._dnaGetState != DnaGetState.None)
        {
            CvEventMgr.SendClickDnaSetEvent(this, new CvEventMgr.ClickDnaSetEventArgs(_dnaSetContentsCvData._index, _dnaSetContentsCvData._dnaSetDbId));
            ClientViewConst._soundMgrCtrl.OneShotPlay("dna_select");
        }
    }

    //---------------------------------------------------------------------
    // Publicメソッド.
    //---------------------------------------------------------------------
    public void SetSelected(bool isSelected)
    {
        // The flag is written into the stored data so that later redraws keep it.
        _dnaSetContentsCvData._isSelected = isSelected;
        UpdateUi(_dnaSetContentsCvData);
    }
}

/// <summary>
/// Per-entry data. _index is the entry's position in DnaSetListUiCtrl's list, and the click event
/// carries it so that controller can find the slot to select.
/// </summary>
public class DnaSetContentsCvData
{
    public int _index;
    public int _dnaSetDbId;
    public DnaGetState _dnaGetState;
    public bool _isSelected;
}
