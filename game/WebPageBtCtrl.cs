/// <summary>
/// Base of the help buttons: opens the page of a WebPageUrlDb id in the game's web view.
/// </summary>
public class WebPageBtCtrl : UiCtrl
{
    public int _helpWebPageId = CommonDefine.INVALID_ID;

    protected void OpenWebPage(int webPageUrlDbId)
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("menu_open");

        if (webPageUrlDbId == CommonDefine.INVALID_ID)
        {
            return;
        }

        WebPageUrlDb webPageUrlDb = WebPageUrlDbMgr.Instance.GetWebPageUrlDbData(webPageUrlDbId);
        if (webPageUrlDb != null && webPageUrlDb.url != string.Empty)
        {
            GameWebLauncher.Instance.OpenWeb(webPageUrlDb.url, urlProcessed: false);
        }
    }
}
