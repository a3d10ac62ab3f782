// Stands in for unity-webview's WebViewObjectWin32 (there is no browser).
using UnityEngine;

public class WebViewObjectWin32 : MonoBehaviour
{
    public GameObject ownerObj;

    public void LoadURL(string url)
    {
    }

    public void LoadHTMLStr(string html)
    {
    }
}
