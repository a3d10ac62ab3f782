// Stands in for unity-webview's WebViewObject (there is no browser, so no page is shown and no page event comes back).
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public GameObject ownerObj;

    public void Init(Action<string> cb)
    {
    }

    public void LoadURL(string url)
    {
    }

    public void LoadHTMLStr(string html)
    {
    }

    public void SetVisibility(bool v)
    {
    }

    public void EvaluateJS(string js)
    {
    }
}
