/*
 * Shows a popup where the player types a code, sends it to the server through ClCvEventMgr and
 * reacts to the reply. The input panel and the success panel share the popup, and the private flag
 * _isSuccessPopUp decides which one UpdateUi shows. Init clears the flag and ActivateAndUpdateUi
 * redraws. The confirm handler sets the flag only when the reply's error is 0, then redraws.
 * Cancel, escape and the success OK button each just deactivate the popup.
 */
using UnityEngine;

/// <summary>
/// プレ登録UI
/// </summary>
public class PreRegisterUiCtrl : PopUpUiCtrl
{
    //===============================
    // メンバ変数
    //===============================
    public  GameObject         _inputUiObj;     //!< 入力用オブジェクト
    public  GameObject         _successUiObj;   //!< 入力成功用オブジェクト
    public  SimpleButtonCtrl   _cancelBt;       //!< キャンセル
    public  SimpleButtonCtrl   _inputConfirmBt; //!< 入力用OK
    public  SimpleButtonCtrl _successConfirmBt; //!< 成功用OK
    public  UIInput            _codeIn;         //!< 入力コード
    public  UILabel            _noticeLb;       //!< プレ登録表示
    public  UILabel            _sucessNoticeLb; //!< プレ登録成功
    
    /// <summary>
    /// プレ登録の表示切り替え
    /// </summary>
    private bool _isSuccessPopUp;
    
    //===============================
    // MonoBehaviour関数
    //===============================
    // Use this for initialization
    private void Awake ()
    {
        //親クラスのAwake
        AwakeUi(UiId.PopUpUi_PreRegisterUi);
    }
    
    //===============================
    // 関数
    //===============================
    /// <summary>
    /// 初期化
    /// </summary>
    public override void Init()
    {
        base.Init();

        // The code field is capped at the same length as comments, read from ClientViewConst's
        // data, and uses the default keyboard.
        _codeIn.maxChars = ClientViewConst._data.MaxCommentLetterCount;
        _codeIn.type = UIInput.KeyboardType.Default;

        // Init is the only place the flag is cleared, so after one successful code every later
        // activation shows the success panel until Init runs again.
        _isSuccessPopUp = false;
    }

    /// <summary>
    /// アクティベートしてデータを更新する
    /// </summary>
    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // Redrawing after the base activation makes each open pick its panel from the current
        // flag. On the input panel it also resets the text and captions.
        UpdateUi();
    }

    /// <summary>
    /// 表示の更新
    /// </summary>
    public void UpdateUi()
    {
        // Both panels are hidden first, so exactly one ends up active whichever branch runs.
        _inputUiObj.SetActive(false);
        _successUiObj.SetActive(false);

        if (!_isSuccessPopUp) {
            _inputUiObj.SetActive(true);
            // The input field is emptied, with the caption as its placeholder, each time the input
            // panel is shown, so typed text does not survive a reopen.
            _codeIn.defaultText = CapDbMgr.GetCap("pre_register_code_input_msg");
            _codeIn.text = string.Empty;
            _noticeLb.text = CapDbMgr.GetCap("pre_register_default_msg");
        } else {
            _successUiObj.SetActive(true);
            _sucessNoticeLb.text = CapDbMgr.GetCap("pre_register_success");
        }
    }

    /// <summary>
    /// 入力内容のリセット
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        // Reset clears only the typed text; the notice label and the success flag are kept.
        _codeIn.text = string.Empty;
    }
    
    /// <summary>
    /// ポップアップの汎用OK・Cancel・Yes・Noボタンの押下時の動作を定義する
    /// </summary>
    public override void DefaultButtonHandler(UiCtrl sender)
    {
        // Buttons are matched against the three serialized buttons; a sender that is none of them
        // is ignored.
        if (sender.Equals(_cancelBt)) {
            HandleClickCancelBtEvent();
        } else if (sender.Equals(_inputConfirmBt)) {
            HandleClickConfirmBtEvent();
        } else if (sender.Equals(_successConfirmBt)) {
            HandleSuccessConfirmBtEvent();
        }
    }
    
    /// <summary>
    /// エスケープキー入力時の処理
    /// </summary>
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // Escape closes the popup after the base handling, the same as Cancel.
        Deactivate();
    }
    
    /// <summary>
    /// キャンセルボタンをクリックした時のイベント
    /// </summary>
    public void HandleClickCancelBtEvent()
    {
        //非アクティブ化して終了
        Deactivate();
    }
    
    /// <summary>
    /// 確定ボタンをクリックした時のイベント
    /// </summary>
    public void HandleClickConfirmBtEvent()
    {
        //コード入力チェック
            string code = _codeIn.text;
            // The lowered copy is used only for the check; the request below sends _codeIn.text as
            // typed.
            code = code.ToLower();
            // The pattern has no anchors, so the check passes when the text contains at least one
            // ASCII letter or digit anywhere. "ab-1" passes, while "---" or an empty field fails,
            // puts the input prompt caption in the notice label and sends nothing.
            System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex("[0-9a-zA-Z]");
            bool match = rg.IsMatch(code);
            if (!match) {
                _noticeLb.text = CapDbMgr.GetCap("pre_register_code_input_msg");
                return;
            }

        // The request is only sent while the input panel is up; once the flag is set, confirming
        // does nothing further.
        if (!_isSuccessPopUp) {
            ClCvEventMgr.SendReqPreRegisterCodeEvent
                (new ClCvEventMgr.ReqPreRegisterCodeEventArgs(_codeIn.text)
                ,new EventHandlerWithArgs((eventArgs) => { 
                    ClCvEventMgr.ResPreRegisterCodeEventArgs resPreRegisterCodeEventArgs = eventArgs as ClCvEventMgr.ResPreRegisterCodeEventArgs;
                    // An error of 0 flips the popup to the success panel. The reply arrives
                    // through this callback, so the panel switches only when the callback fires.
                    if (resPreRegisterCodeEventArgs._error == 0) {
                        _isSuccessPopUp = true;
                        UpdateUi();
                    } else {
                        string capkey = null;

                        // A non-zero error keeps the input panel and shows a caption in the notice
                        // label. Values 1 to 4 each have their own caption key, and any other
                        // value, such as 7, falls back to the "error" key.
                        if (resPreRegisterCodeEventArgs._error == 1) {
                            capkey = "pre_register_already_received";
                        }
                        else if (resPreRegisterCodeEventArgs._error == 2) {
                            capkey = "invalid_promotion_code";
                        }
                        else if (resPreRegisterCodeEventArgs._error == 3) {
                            capkey = "used_promotion_code";
                        }
                        else if (resPreRegisterCodeEventArgs._error == 4) {
                            capkey = "expired_promotion_code";
                        }
                        else {
                            capkey = "error";
                        }
                        _noticeLb.text = CapDbMgr.GetCap(capkey);
                    }
                } ));
        }
    }

    /// <summary>
    /// 成功ボタンをクリックした時のイベント
    /// </summary>
    public void HandleSuccessConfirmBtEvent()
    {
        //非アクティブ化して終了
        Deactivate();
    }

    #region DialogBox 文字入力 イベント
    /// <summary>
    /// 文字入力の変更
    /// </summary>
    public void OnInput()
    {
    }
   #endregion DialogBox 文字入力 イベント
}
