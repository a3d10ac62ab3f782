/*
 * Opens web pages after expanding URL placeholders. Each Awake stores the component in the static
 * Instance. Both OpenWeb overloads set the inherited Url before calling StartWeb.
 */
using UnityEngine;

public class GameWebLauncher : WebLauncher {
    public static GameWebLauncher Instance;

    void Awake( ) {
        Instance = this;
    }

    public void OpenWeb( string url, WebCloseCallback closeCb ) {
        Debug.Log( "OpenWeb. url : " + url );

        Url = GetProcessedUrl(url);

        StartWeb( closeCb );
    }

    /// <summary>
    /// Passing urlProcessed as true uses the URL exactly as given, with no placeholder expansion;
    /// this overload never passes a close callback.
    /// </summary>
    public void OpenWeb( string url, bool urlProcessed = false ) {
        if ( !urlProcessed ) {
            Url = GetProcessedUrl( url );
        } else {
            Url = url;  
        }

        StartWeb(null);
    }

    /// <summary>
    /// Placeholders are replaced in a fixed order: &lt;lang&gt;, then &lt;os&gt;, then
    /// &lt;baseUrl&gt;. For example, "&lt;baseUrl&gt;/&lt;lang&gt;/news" becomes the web base URL,
    /// a slash, the language prefix and "/news". Text without placeholders comes back unchanged.
    /// </summary>
    public string GetProcessedUrl(string srcUrl) {
        string langConvertedUrl = srcUrl;
        if ( srcUrl.Contains( "<lang>" ) ) {
            langConvertedUrl = srcUrl.Replace( "<lang>", ClientCommonFunc.GetUrlPreFixByLangType() );
        }

        if ( langConvertedUrl.Contains( "<os>" ) ) {
            langConvertedUrl = langConvertedUrl.Replace( "<os>", ClientCommonFunc.GetUrlPostFixByOsType() );
        }

        string retUrl = string.Empty;
        if ( langConvertedUrl.Contains( "<baseUrl>" ) ) {
            retUrl = langConvertedUrl.Replace( "<baseUrl>", ClCvCommonInterface.Instance._clCtrl.GetWebBaseUrl() );
        } else {
            retUrl = langConvertedUrl;
        }

        return retUrl;
    }
}
