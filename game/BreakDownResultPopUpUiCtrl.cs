/*
 * Shows the result of a break-down as a pop-up, where each thumbnail row is tied by position to an
 * item id and displays that item's count change. Init initialises every row. ActivateAndUpdateUi
 * stores the pop-up data and then fills each row by looking up its item's delta. The confirm
 * handler closes the pop-up.
 */
using System.Collections.Generic;
using static Entity;
using UnityEngine;

/// <summary>
/// 分解結果のポップアップ
/// </summary>
public class BreakDownResultPopUpUiCtrl : PopUpUiCtrl
{
    #region Enums & Const values

    #endregion

    #region Serialize variables
    
    public UILabel _titleLb;
    public List<NormalItemThumbAndCountUiCtrl> _NormalItemThumbUiCtrlList;
    
    /// <summary>
    /// Must have at least as many entries as _NormalItemThumbUiCtrlList; row i shows item i.
    /// </summary>
    public List<int> _normalItemIdList;
    #endregion

    #region Private variables
    
    private BreakDownResultPopUpUiData _popUpUiData;

    #endregion

    #region Public functions

    public BreakDownResultPopUpUiCtrl()
        : base()
    {
    }

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_BreakDownResultPopUpUi);
    }
    
    // 初期化処理
    public override void Init()
    {
        base.Init();

        foreach (var normalItemThumbUiCtrl in _NormalItemThumbUiCtrlList)
        {
            normalItemThumbUiCtrl.Init();
        }
    }

    // 表示開始
    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // Stored before the loop because GetNormalItemDeltaValue reads the item stacks from this
        // field.
        _popUpUiData = uiData as BreakDownResultPopUpUiData;

        // Row count drives the loop, so extra ids in _normalItemIdList are ignored.
        for (int i = 0; i < _NormalItemThumbUiCtrlList.Count; ++i)
        {
            var normalItemThumbUiCtrl = _NormalItemThumbUiCtrlList[i];
            var normalItemId = _normalItemIdList[i];
            // An item missing from the result shows a delta of 0.
            var normaItemDeltaValue = GetNormalItemDeltaValue(normalItemId);
            
            normalItemThumbUiCtrl.ActivateAndUpdateUi(normalItemId, normaItemDeltaValue);
        }
    }

    /// <summary>
    /// 指定したアイテムの分解数を取得する
    /// </summary>
    private int GetNormalItemDeltaValue(int normId)
    {
        // 該当するアイテムを発見したらその個数を返す
        var orgDeltaInfoIndex = _popUpUiData._normalItemStacks.FindIndex(temp => temp.itemId == normId );

        // FindIndex returns the first match, or -1 if there is none, so a repeated item id shows
        // only its first delta; for stacks {5:+3},{5:+2}, item 5 shows 3.
        if (orgDeltaInfoIndex != -1)
        {
            return _popUpUiData._normalItemStacks[orgDeltaInfoIndex].delta;
        }

        return 0;
    }

    public void HandleClickConfirmBtEvent()
    {
        Deactivate();
    }
    
    #endregion
}
