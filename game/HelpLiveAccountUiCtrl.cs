/*
 * Account help screen with two actions. The first posts the device UUID to the find-account
 * endpoint, shows which kind of account that device has and fills the account ID field from the
 * reply. The second checks a new password typed twice, then posts it with the account ID, nickname
 * and UUID to the change-password endpoint. It reports success or failure in a queued popup.
 * Cancel clears all input fields and hands control back to the parent login scene.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

using JsonFx.Json;

public class HelpLiveAccountUiCtrl : UiCtrl
{
    public UIInput _AccountIdIn;     //キーボード入力での AccountId
    public UIInput _NicknameIn;      //キーボード入力での nickname
    public UIInput _PasswordIn;      //キーボード入力での password
    public UIInput _PasswordCheckIn;  //キーボード入力での password
    public UILabel _InfoMessage;
    private static OnRecvCallback _onRecvChangePassword;

    //__________________________________________________

    void Awake()
    {
        // Registers this screen under UiId.HelpLiveAccountUi.
        AwakeUi(UiId.HelpLiveAccountUi);
    }

    //__________________________________________________

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    //__________________________________________________

    public override void Reset()
    {
        base.Reset();
        _AccountIdIn.text = string.Empty;
        _NicknameIn.text = string.Empty;
        _PasswordIn.text = string.Empty;
        _PasswordCheckIn.text = string.Empty;
    }

    //__________________________________________________

    public void HandleClickFindMyAccountBt()
    {
        Entity.FindAccountParam param = new Entity.FindAccountParam();

        param.uuid = UnityToAndroid.getUUID();

        // The reply is handled asynchronously; the switch and the ID fill run only when the
        // response arrives.
        ClientResource.Post(ClientResource.GetUri("/front/findAccount"), param, delegate (Response res)
        {
            Entity.FindAccountResult result = JsonReader.Deserialize<Entity.FindAccountResult>(res.recvString);

            string typeAccount = string.Empty;
            string message = string.Empty;
            // idType 0, 1, 3 and 4 each put their own caption into the same "your type is" text, 2
            // shows a fixed string, and any other value leaves the label unchanged.
            switch (result.idType)
            {
                case 0:
                    typeAccount = CapDbMgr.GetCap("login_guest");
                    message = CapDbMgr.GetCap("help_live_account_your_type_is", typeAccount);
                    _InfoMessage.text = message;
                    break;
                case 1:
                    typeAccount = CapDbMgr.GetCap("ralratia_account");
                    message = CapDbMgr.GetCap("help_live_account_your_type_is", typeAccount);
                    _InfoMessage.text = message;
                    break;
                case 2:
                    _InfoMessage.text = "IxnoRixAccount";
                    break;
                case 3:
                    typeAccount = CapDbMgr.GetCap("facebook_account");
                    message = CapDbMgr.GetCap("help_live_account_your_type_is", typeAccount);
                    _InfoMessage.text = message;
                    break;
                case 4:
                    typeAccount = CapDbMgr.GetCap("kaizin_rumble_account");
                    message = CapDbMgr.GetCap("help_live_account_your_type_is", typeAccount);
                    _InfoMessage.text = message;
                    break;
                default:
                    break;
            }
            // Runs for every idType, unknown ones included.
            SetAccountIdUserInput(result.accountId);
        });
    }

    //__________________________________________________

    public void HandleClickMenToMenRequestBt()
    {
        UnityEngine.Application.OpenURL(ClientViewConst._data.ChinaSupportWebUrl);
    }

    //__________________________________________________

    public void HandleClickRequestFastBt()
    {
        string accountId = GetAccountIdUserInput();
        // For example, "Player01" is sent as "player01".
        accountId = accountId.ToLower(); //accountId小文字だけ許容.
        string password = GetPasswordUserInput();
        string passwordCheck = GetPasswordCheckUserInput();
        string nickname = GetNickNameUserInput();
        string uuid = string.Empty;
        uuid = UnityToAndroid.getUUID();

        // The match is checked first, so no rule message appears until both fields agree.
        if (password != passwordCheck)
        {
            string msg = CapDbMgr.GetCap("password_not_same");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
            return;
        }

        //code　仮のCGI用検査.
        Regex regexP = new Regex("^[0-9a-zA-Z]{4,14}$");
        // Rejects anything outside 4 to 14 ASCII letters or digits, such as "ab" or "pass word",
        // with the creation-rule message.
        bool isPassWordCollect = regexP.IsMatch(password);

        if (!isPassWordCollect)
        {
            string msg = CapDbMgr.GetCap("password_create_rule");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
            return;
        }

        // Second, stricter rule: 6 to 14 characters with at least one letter and one digit. Worked
        // through: "abc1" passes the first check but fails here on length, "abcdef" fails for
        // lacking a digit, and "abc123" passes.
        regexP = new Regex("[a-zA-Z]");
        bool isHasAlphabet = regexP.IsMatch(password);
        regexP = new Regex("[0-9]");
        bool isHasNumber = regexP.IsMatch(password);
        regexP = new Regex("^[0-9a-zA-Z]{6,14}$");
        bool isCollect = regexP.IsMatch(password);

        if (isHasAlphabet && isHasNumber && isCollect == true)
        {
            //ok
        }
        else
        {
            //pass無効.
            string msg = CapDbMgr.GetCap("password_not_correctly");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
            return;
        }

        // The request is built only after every check above has passed.
        Entity.ChangePasswordParam param = new Entity.ChangePasswordParam();

        param.accountId = accountId;
        param.nickname = nickname;
        param.uuid = uuid;
        param.passwd = password;

        ClientResource.Post(ClientResource.GetUri("/front/changePassword"), param, delegate (Response res)
        {
            Entity.ChangePasswordResult result = JsonReader.Deserialize<Entity.ChangePasswordResult>(res.recvString);
            // Only isSuccess is read from the reply; both branches show a popup and leave the
            // inputs as they are.
            if (result.isSuccess)
            {
                string msg = CapDbMgr.GetCap("password_confirm");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
            }
            else
            {
                string msg = CapDbMgr.GetCap("help_live_account_fast_fail");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
            }
        });
    }
    //__________________________________________________

    public void HandleClickCancelBt()
    {
        // Inputs are cleared before handing back, so reopening the screen starts empty.
        Reset();
        _parentUiCtrl.GetComponent<LogInSceneUiCtrl>().HandleClickCancelCreateAccountBt();
    }

    //__________________________________________________

    //入力された accountId を取得する
    private string GetAccountIdUserInput()
    {
        string id = string.Empty;
        id = _AccountIdIn.text;
        return id;
    }

    //入力された password を取得する
    private string GetPasswordUserInput()
    {
        string password = string.Empty;
        password = _PasswordIn.text;
        return password;
    }

    //入力された passwordCheck を取得する
    private string GetPasswordCheckUserInput()
    {
        string passwordCheck = string.Empty;
        passwordCheck = _PasswordCheckIn.text;
        return passwordCheck;
    }

    //入力された NickName を取得する
    private string GetNickNameUserInput()
    {
        string nickname = string.Empty;
        nickname = _NicknameIn.text;
        return nickname;
    }

    //AccountId をキーボード入力欄に表示する
    private void SetAccountIdUserInput(string userId)
    {
        // Keeps whatever the user typed when the server returns no ID.
        if (string.IsNullOrEmpty(userId) == true)
        {
            return;
        }
        _AccountIdIn.text = userId;
    }
}
