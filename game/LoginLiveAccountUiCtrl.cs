/*
 * Live account login form that takes an account ID and password and sends a type 4 login carrying
 * the password's MD5 hash. On success it saves the ID, type and hash, then moves to character
 * select, a mission or home. On failure it shows the error and clears the saved account. In debug
 * builds the fields are prefilled from debug settings when the screen is shown, and Cancel hands
 * control back to the parent login scene.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;


//# Page.Dev.
//  - AccountLogIn:
//      アカウント IDを入力してログインする.


public class LoginLiveAccountUiCtrl : UiCtrl
{
    public GameObject _accountIdIn;   //キーボード入力でのプレイヤーID
    public UIInput _passwordIn;       //キーボード入力でのパスワード

    string _accountId = null;
    /// <summary>
    /// Hash from the last login attempt; SaveMgr stores it only when that login succeeds.
    /// </summary>
    string _passwordHash = null;

    //__________________________________________________

    void Awake()
    {
        // Registers this screen under UiId.CreateLiveAccountUi.
        AwakeUi(UiId.CreateLiveAccountUi);
    }

    //__________________________________________________

    public override void Reset()
    {
        base.Reset();
        //アカウントIDは,アカウント作成時に与えられるのでクリアしない
    }

    //__________________________________________________

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // Each field is prefilled only when its debug value is set, so an empty setting keeps the
        // current text.
        if (RbDebug._setting._isDebug)
        {
            if (string.IsNullOrEmpty(RbDebug._setting._NormalLoginId) == false)
            {
                _accountIdIn.GetComponent<UIInput>().text = RbDebug._setting._NormalLoginId;
            }
            if (string.IsNullOrEmpty(RbDebug._setting._NormalLoginPw) == false)
            {
                _passwordIn.text = RbDebug._setting._NormalLoginPw;
            }
        }
    }

    //__________________________________________________
    //ログイン処理の後（メンテナンスから戻る時など）.

    private void HandleResLogInEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResLogInEventArgs args = eventArgs as ClCvEventMgr.ResLogInEventArgs;
        if (args._errorCode != (int)ClientErrorCode.NoError)
        {
            ClientViewFunc.ActivateLoginErrorPopUp(args._errorCode);

            // Failure resets the saved type to -1 and the saved ID to empty.
            SaveMgr.SaveAccountType(-1);
            SaveMgr.SaveAccountId(string.Empty);
            return;
        }
        // The ID, type 4 and password hash are all written only after a successful login.
        SaveMgr.SaveAccountId(_accountId);
        SaveMgr.SaveAccountType(4);
        SaveMgr.SavePassword(_passwordHash);

        // Routing matches LogInUiCtrl: hide for character select, open the mission when _missionId
        // isn't -1, and otherwise go home.
        if (args._needCharSelect)
        {
            base.gameObject.SetActive(false);
            return;
        }

        if (args._missionId != -1)
        {
            MissionUiData missionUiData = new MissionUiData(args._missionId, UiId.LogInSceneUi, BattleResultType.InvalidResultType, 0, false, false, 0);
            CvEventMgr.SendMoveUiEvent(this,
               new CvEventMgr.MoveUiEventArgs(
                   UiId.MissionUi,
                   missionUiData,
                   null));
        }
        else
        {
            CvEventMgr.SendMoveUiEvent(this,
               new CvEventMgr.MoveUiEventArgs(
                   UiId.HomeUi,
                   null,
                   null));
        }
    }

    //__________________________________________________

    private void HandleResEnterMissionEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResEnterMissionEventArgs args = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;
        if (args._enterMissionType == EnterMissionResultType.Done)
        {
            CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(
                UiId.MissionUi,
                new MissionUiData(args._missionId, UiId.MissionSelectSceneUi, BattleResultType.InvalidResultType, 0, false, args._isMaximumMode, args._maximumModeComboCount),
                null);

            CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
            return;
        }
    }

    //_________________________________________________

    public void HandleClickLoginAccountBt()
    {

        //パスワードをハッシュ化して保存

        MD5 md5 = MD5.Create();

        _accountId = _accountIdIn.GetComponent<UIInput>().text;
        // For example, "Player01" is sent as "player01".
        _accountId = _accountId.ToLower(); //accountId小文字だけ許容.

        // The hash is computed before the ID check, even when the ID is empty.
        _passwordHash = ClientCommonFunc.GetMd5Hash(md5, _passwordIn.GetComponent<UIInput>().text);

        // The length check reads the raw input text, not the lowercased _accountId.
        if (0 < _accountIdIn.GetComponent<UIInput>().text.Length)
        {
            // 4 is the account type, which is also saved on success; the hash is sent rather than
            // the typed password.
            ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs(
                4, 
                _accountId, 
                false, //aLoginFlag    
                _passwordHash), 
                HandleResLogInEvent);
        }
        else
        {
            string msg = CapDbMgr.GetCap("input_account_id");
            ClCvEventMgr.SendActivateMsgPopUpUiEvent(new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(msg));
        }
    }

    //__________________________________________________

    public void HandleClickCancelBt()
    {
        // Reset keeps the account ID field, as the override above notes.
        Reset();
        _parentUiCtrl.GetComponent<LogInSceneUiCtrl>().HandleClickCancelCreateAccountBt();
    }

}
