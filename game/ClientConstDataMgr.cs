/*
 * Holds client-wide constants and server-supplied settings in a singleton created on first use.
 * The private constructor loads a JSON text asset into ClientConstData and a revision text asset,
 * both through RbResources. The client version is built from both. GetServerUrl picks the server
 * for a request path. The version-check path uses a URL from the JSON, chosen by server type.
 * Every other path uses the game server URL that Client stores here from the version-check reply,
 * along with the other settable properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Shape of the ClientConstData JSON; JsonReader fills these fields by name.
/// </summary>
public class ClientConstData
{
	public string ClientVer;
	public string DevServerUrl;
	public string JpnQaServerUrl;
	public string JpnServerUrl;
	public List<int> ServerList;
}

// ここは的にはClientResourceからstaticに参照されるので、ClientResourceに参照されないようにしないといけない。
public class ClientConstDataMgr
{
    Version _version;
    ClientConstData _data;
    string _revision;

    #region シングルトン
    /// <summary>
    /// Runs on the first read of Instance, so RbResources must be able to load both assets by then.
    /// </summary>
    private ClientConstDataMgr()
    {
        TextAsset constFileData = RbResources.Instance.Load("NonBundle/ClientConstData", typeof(TextAsset), true) as TextAsset;
        _data = JsonReader.Deserialize<ClientConstData>(constFileData.text);

        TextAsset revFileData = RbResources.Instance.Load("NonBundle/Revision", typeof(TextAsset), true) as TextAsset;
        _revision = revFileData.ToString();
    }

    static ClientConstDataMgr _instance;
    /// <summary>
    /// Built on first use; later calls return the same object.
    /// </summary>
    public static ClientConstDataMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ClientConstDataMgr();
            }
            return _instance;
        }
    }
    #endregion

    #region 
    /// <summary>
    /// ClientVer is used as a format string whose {0} receives the revision text. The result is
    /// parsed as a Version and cached. For example, "1.2.{0}" with revision "345" gives 1.2.345.
    /// </summary>
    public Version _clientVer
    {
        get
        {
            if (_version == null)
            {
                string verStr = Instance._data.ClientVer;
                string rev = Instance._revision;
                string ver = String.Format(verStr, rev);
                _version = new Version(ver);
            }
            return _version;
        }
    }

    /// <summary>
    /// Only the exact path "/version/check2" uses the JSON URLs, because the game server URL comes
    /// from that check's reply. Every other path returns _gameServerUrl, which is null until that
    /// reply sets it.
    /// </summary>
    public string GetServerUrl(string uri)
    {
        string serverUrl = string.Empty;
        if (uri == "/version/check2")
        {
            // A server type without a case here returns the empty string.
            switch (GameOption.Instance._serverType)
            {
                case ServerType.Dev:
                    serverUrl = Instance._data.DevServerUrl;
                    break;
                case ServerType.Qa:
                    serverUrl = GetQaServerUrl();
                    break;
                case ServerType.Live:
                    serverUrl = GetLiveServerUrl();
                    break;
            }
        }
        else
        {
            serverUrl = _gameServerUrl;
        }
        return serverUrl;
    }

    public MarketType _marketType
    {
        get { return GameOption.Instance._marketType; }
    }

    public List<int> _serverList
    {
        get { return Instance._data.ServerList; }
    }

    /// <summary>
    /// Set from the version-check reply; null before then.
    /// </summary>
    public string _gameServerUrl
    {
        set;
        get;
    }

    public string _apiVersion
    {
        get;
        set;
    }

    public bool _isSupporterContentsActive
    {
        get;
        set;
    }

    public bool _isCollectionContentsActive
    {
        get;
        set;
    }

    public bool _isAchieveQuestContentsActive
    {
        get;
        set;
    }

    public bool _isEventQuestContentsActive
    {
        get;
        set;
    }

    public bool _isEncrypted
    {
        get;
        set;
    }
    /// <summary>
    /// 公式コミニュティURL
    /// </summary>
    public string _officalCommunityUrl
    {
        get;
        set;
    }

    /// <summary>
    /// 公式コミニュティURLスキーム
    /// </summary>
    public string _officalCommunityUrlScheme
    {
        get;
        set;
    }

    /// <summary>
    /// Saves the current value of _curNationType through SaveMgr, so set that property first.
    /// </summary>
    public void ChangeNationType()
    {
        SaveMgr.SaveNationType(_curNationType);
    }

    public int _curNationType
    {
        get;
        set;
    }
    #endregion

    #region Private Method
    /// <summary>
    /// Switches on _curNationType; with the cases shown, every value gives JpnQaServerUrl.
    /// </summary>
    private string GetQaServerUrl()
    {
        string serverUrl = null;
        switch (_curNationType)
        {
        case 2:
            serverUrl = Instance._data.JpnQaServerUrl;
            break;
        default:
            serverUrl = Instance._data.JpnQaServerUrl;
            break;
        }
        return serverUrl;
    }

    private string GetLiveServerUrl()
    {
        string  serverUrl = GetNormalLiveServerUrl();
        return serverUrl;
    }

    /// <summary>
    /// As with QA, every nation type shown maps to JpnServerUrl.
    /// </summary>
    private string GetNormalLiveServerUrl()
    {
        string serverUrl = null;
        switch (_curNationType)
        {
        case 2:
            serverUrl = Instance._data.JpnServerUrl;
            break;
        default:
            serverUrl = Instance._data.JpnServerUrl;
            break;
        }
        return serverUrl;
    }
    #endregion
}
