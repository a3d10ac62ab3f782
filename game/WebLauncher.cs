/*
 * Shows an in-game web view and routes messages from it back to the UI. StartWeb stores a close
 * callback, enables bgCollider, fills HtmlString when loading from a file, and creates a
 * WebViewObject on a new GameObject that loads Url or HtmlString. OnWebClosed destroys any created
 * view objects, disables the collider, clears isWebLoaded and, by default, runs the close
 * callback. HandleEvent closes the view without that callback, then turns known message strings
 * into popup, root-UI, move-UI or community-app events; unknown strings only close the view.
 */
using UnityEngine;
using System.IO;

public class WebLauncher : MonoBehaviour {
	
	/// <summary>
	/// Only LOAD_FROM_URL uses Url. Both other modes load HtmlString, and the file mode fills it
	/// from a resource first.
	/// </summary>
	public enum LoadMode {
		LOAD_FROM_URL,
		LOAD_FROM_HTML_STRING,
		LOAD_FROM_HTML_FILE
	}

    public delegate void WebCloseCallback ();

	/// <summary>
	/// Enabled only while a view is open; Start and OnWebClosed switch it off.
	/// </summary>
	public Collider bgCollider;
	
	protected string Url;
	protected string HtmlString;
	/// <summary>
	/// Stops StartWeb from opening a second view; OnWebClosed resets it.
	/// </summary>
	public bool isWebLoaded;
	private WebViewObject webViewObject = null;
	private WebViewObjectWin32 webViewObjectWin32 = null;
    private WebCloseCallback _closeCb;
	
	public LoadMode loadMode;

	public bool turnOffWebView;
	
	void Start() {
		isWebLoaded = false;

        if (bgCollider != null)
        {
            bgCollider.enabled = false;
        }
	}

    public void StartWeb(WebCloseCallback closeCb)
    {
        // The callback is stored before the checks below, so a call that returns early still
        // replaces the previous callback.
        _closeCb = closeCb;
		
        // With debug on and turnOffWebView set, no view is created and the close callback runs at
        // once, so callers continue as if the page had closed.
        if (RbDebug._setting._isDebug == true && turnOffWebView)
        {
            OnWebClosed();
            return;
        }
		
        if (isWebLoaded)
        {
            return;
        }

        isWebLoaded = true;

        if (bgCollider != null)
        {
            bgCollider.enabled = true;
        }

        if (loadMode == LoadMode.LOAD_FROM_HTML_FILE)
        {
            // Reads the "test" text asset, overwriting any HtmlString set earlier.
            HtmlString = ReadFromFile("test");
        }


        StartWebObject();
    }

    private void StartWebObject()
    {
        GameObject @object = new GameObject();
        @object.name = "WebViewObject";

        webViewObject = @object.AddComponent<WebViewObject>();

        // The message callback ignores everything it receives.
        webViewObject.Init((string msg) =>
        {
            return;
        });

        webViewObject.ownerObj = gameObject;
		
        if (loadMode == LoadMode.LOAD_FROM_URL)
        {
            webViewObject.LoadURL(Url);
        }
        else
        {
            webViewObject.LoadHTMLStr(HtmlString);
        }

        webViewObject.SetVisibility(true);

        // Only on the macOS editor, the macOS player and iOS is a load handler injected. It
        // defines window.Unity.call, which sends a message by briefly adding an iframe whose src
        // is "unity:" followed by the message; other platforms get no such bridge.
        switch (Application.platform)
        {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.IPhonePlayer:
                    webViewObject.EvaluateJS(
                        "window.addEventListener('load', function() {" +
                        "\twindow.Unity = {" +
                        "\t\tcall:function(msg) {" +
                        "\t\t\tvar iframe = document.createElement('IFRAME');" +
                        "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                        "\t\t\tdocument.documentElement.appendChild(iframe);" +
                        "\t\t\tiframe.parentNode.removeChild(iframe);" +
                        "\t\t\tiframe = null;" +
                        "\t\t}" +
                        "\t}}, false);");
                    break;
        }
    }

    private void StartWin32WebObject()
    {
        GameObject @object = new GameObject();
        @object.name = "WebViewObjectWin32";

        webViewObjectWin32 = @object.AddComponent<WebViewObjectWin32>();

        if (loadMode == LoadMode.LOAD_FROM_URL)
        {
            webViewObjectWin32.LoadURL(Url);
        }
        else
        {
            webViewObjectWin32.LoadHTMLStr(HtmlString);
        }

        webViewObjectWin32.ownerObj = gameObject;
    }

    private string ReadFromFile(string fileName)
    {
        StringReader sr = null;
        TextAsset file = (TextAsset)Resources.Load (fileName, typeof(TextAsset));
        string result = string.Empty;

        sr = new StringReader (file.text);

        if (sr == null)
        {
            Debug.Log("puzzles.txt not found or not readable");
        }
        else
        {
            while (true)
            {
                string line = sr.ReadLine();

                if (line == null) break;

                // Lines are joined without newlines, so a file holding "a" and "b" yields "ab".
                result += line;
            }
        }

        return result;
    }

    public void OnWebClosed( bool callCloseCb = true )
	{
        if (webViewObject != null)
        {
            GameObject go = webViewObject.gameObject;
            // Unity performs the destroy after the current frame's update, not immediately.
            Object.Destroy(go);
        }

        if (webViewObjectWin32 != null)
        {
            GameObject go = webViewObjectWin32.gameObject;
            Object.Destroy(go);
        }

        if (bgCollider != null)
        {
            bgCollider.enabled = false;
        }

        isWebLoaded = false;

        // HandleEvent passes false here, so routing a web message does not also run the close
        // callback.
        if (callCloseCb == true && _closeCb != null)
        {
            _closeCb();
        }
	}

    public void HandleEvent( string message )
    {
        // Closing comes first for every message, including ones that match no branch below.
        OnWebClosed(false);

        if (message == "go_to_pre_register_event")
        {
            CvEventMgr.ActivatePopUpEventArgs args = new CvEventMgr.ActivatePopUpEventArgs(new PreRegisterUiData());
            CvEventMgr.SendActivatePopUpEvent(args);
        }
        // 임무 획득 연출 웹뷰에서 넘어온 처리. 연출 종료는, 웹뷰 이벤트를 보낼 곳에서 직접 보내기로 결정함.
        else if (message == "mission_acquired_item_cal_ui_to_shop_item_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.Shop_ItemUi));
        }
        else if (message == "mission_acquired_item_cal_ui_to_edit_deck_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.DeckManageSceneUi));
        }
        else if (message == "mission_acquired_item_cal_ui_to_enhance_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.KaizinCardEnhanceSceneUi));
        }
        else if (message == "mission_acquired_item_cal_ui_to_inventory_kaizin_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.InventorySceneUi));
        }
        else if (message == "mission_acquired_item_cal_ui_to_skill_enhance_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi));
        }
        else if (message == "mission_acquired_item_cal_ui_to_extend_lv_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi));
        }
        else if (message == "mission_acquired_item_cal_ui_to_evolve_ui")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi));
        }
        // 이벤트 태그 - 배너 클릭 시의 pc 팝업
        else if (message == "go_to_server_transport_scene_ui")
        {
            // Unlike the root-UI branches, this sends a move-UI event with this launcher as the
            // sender.
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ServerTransportSceneUi, null, null));
        }
        // 커뮤니티 앱으로 이동
        else if (message == "open_community_app")
        {
            CvEventMgr.SendOpenCommunityAppEvent(null, null);
        }
        // 선물
        else if (message == "open_gift")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.PresentSceneUi));
        }
        // 개인 팝업
        else if (message == "open_gacha_scene")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.GachaSceneUi));
        }
        else if (message == "open_shop_ec")
        {
            CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.Shop_EmpireBankUi));
        }
    }
}
