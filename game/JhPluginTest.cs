/*
 * When this object receives OnClick, it passes a fixed subject and body to the assigned plugin's
 * SendMail.
 */
using UnityEngine;

public class JhPluginTest : MonoBehaviour {

    public InviteScene_Native_Plugin _plugin = null;

    void OnClick()
    {
        _plugin.SendMail
            (
                "안녕하세요 메롱 메롱 test mail",
                "ahfladjfldsajflsjdflasdj  안녕하세요 메롱 메롱 안녕하세요 메롱 메롱 "
            );
    }
}
