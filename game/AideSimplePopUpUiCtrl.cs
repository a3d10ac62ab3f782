/*
 * Shows a confirmation popup for using an item. It displays the message from AideSimplePopUpUiData
 * with the item's icon and owned count, and the confirm button runs the data's callback before
 * closing. The display is filled only after an asynchronous leader-data request answers.
 */
using UnityEngine;

/// <summary>
/// 確認画面付き道具使用UIを制御するクラス
/// </summary>
public class AideSimplePopUpUiCtrl : PopUpUiCtrl
{
    #region Serialize変数
    public UILabel _MsgLb;
    public UILabel _itemCountLb;
    public UITexture _itemIconTx;
    #endregion

    #region Private変数
    private LeaderDataCv _leaderDataCv;
    private AideSimplePopUpUiData _uiData;
    #endregion

    #region Public関数
    public AideSimplePopUpUiCtrl() : base() { }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
    }

    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi (uiData, deactivateCb);

        // _uiData is stored before the request is sent because UpdateUi reads the item id and
        // count from it inside the response callback.
        _uiData = uiData as AideSimplePopUpUiData;

        ClCvEventMgr.SendReqLeaderDataCvEvent(null, (resEventArgs) =>
        {
            var eventArgs = resEventArgs as ClCvEventMgr.ResLeaderDataCvEventArgs;
            _leaderDataCv = eventArgs._leaderDataCv;

            LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(_leaderDataCv._leaderId);
            UpdateUi(leaderDbData.kaizinType, _uiData._msg);
        });
    }

    public void UpdateUi(KaizinType kaizinType,string msg)
    {
        _MsgLb.text = msg;

        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(_uiData._normalItemId);

        SpriteLoader.LoadSprite(_itemIconTx, normalItemDbData.iconPath);
        _itemCountLb.text = CapDbMgr.GetCap("owned_count_x", _uiData._itemCount);
    }

    // 確認ボタンが押された時の処理
    public virtual void HandleClickConfirmBt()
    {
        // The confirm callback runs first and then the popup closes. The callback is called
        // without a null check, so it must be set.
        _uiData._clickConfirmBtCb();

        Deactivate();
    }

    // キャンセルボタンが押された時の処理
    public void HandleClickCancelBt()
    {
        Deactivate();
    }
    #endregion
}
