/*
 * Sends JSON POST requests to the game server and routes each reply to a callback or to error and
 * retry popups. Static setters hold the API version, auth key, language type and group id shared
 * by every request. The static Post builds a URI with GetUri and a URL with GetUrl, then starts a
 * coroutine that waits until no other post is in flight. It then serializes the body, prepends
 * auth fields, encrypts it and hands the object to NetworkSystem. NetworkSystem later calls
 * _RecvResponseData, which decrypts the reply and builds a Response. Encrypter holds a single AES
 * instance used for both directions.
 */
using HTTP;

using static Entity;

using JsonFx.Json;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using System.Text;


public class ClientResource {
	public ClientResource (string uri)
	{
		// Each instance takes one request number for its lifetime, so automatic and popup retries
		// resend the same "_reqNo_" value.
		m_reqNo = _genNextReqNo();

		string url = GetUrl (uri);

		m_request = new Request (Method.GET, url, uri, null);
	}


	public ClientResource ()
	{
		m_reqNo = _genNextReqNo();

		m_request = new Request();
	}


    public ClientResource(string url, string uriFormat, params object[] values)
    {
        m_reqNo = _genNextReqNo();

        string uri = string.Format(uriFormat, values);

        m_request = new Request(Method.GET, url, uri, null);
    }


    static ClientResource()
    {
        m_conneting = false;

        s_reqNoGenerator = 0;

        m_serverApiVer = string.Empty;

        m_serverAuthKey = string.Empty;

        m_langType = 0;

        m_devGroupId = 0;
    }


    /// <summary>
    /// The counter starts at a random value in [0, 2147483646) on the first call, then goes up by
    /// one per instance. For example, a seed of 1000 yields 1001, then 1002.
    /// </summary>
    protected static int _genNextReqNo()
    {
        if (s_reqNoGenerator == 0)
        {
            s_reqNoGenerator = Random.Range(0, 2147483647 - 1);
        }

        s_reqNoGenerator++;

        return s_reqNoGenerator;
    }


    public static void SetServerApiVersion(string ver)
    {
        m_serverApiVer = ver; 
    }


    public static void SetAuthKey(string authKey)
    {
        m_serverAuthKey = authKey;
    }


    public static string GetAuthKey()
    {
        return m_serverAuthKey;
    }


    public static void SetLangType(int langType)
    {
        m_langType = langType;
    }


    public static void SetDevGroupId(int devGroupId)
    {
        m_devGroupId = devGroupId;
    }


    public static int GetDevGroupId()
    {
        return m_devGroupId;
    }


    /// <summary>
    /// Expects json to start with '{'. It drops that brace and splices the auth, language and
    /// request-number fields in front. "{}" has no quote, so it becomes
    /// {"_auth_":"K","_lang_":0,"_reqNo_":N} with no trailing comma. {"a":1} gains a comma before
    /// "a". When no auth key has been set, the body is sent unchanged.
    /// </summary>
    string _AddAuthKey(string json)
    {
        if (m_serverAuthKey == string.Empty)
        {
            return json;
        }

        bool hasMember = (json.IndexOf('\"') != -1) ? true : false;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.Append("{");
        sb.Append("\"_auth_\":\"" + m_serverAuthKey + "\",");
        sb.Append("\"_lang_\":" + m_langType + ",");
        sb.Append("\"_reqNo_\":" + m_reqNo);

        if (hasMember)
        {
            sb.Append(",");
        }

        sb.Append(json.Substring(1));
        
        return sb.ToString();
    }


    public void SetOnResponse(OnRecvCallback recv)
    {
        m_onRecv = recv;
    }


    public void Post(string url, UriData uriData, object postEntity, OnRecvCallback recv)
	{
        // The send time is stored here, before the coroutine's wait, so the 6-second
        // automatic-retry window in _RecvResponseData includes any time spent queued.
        m_sendTime = Time.realtimeSinceStartup;

		NetworkSystemBehavior._inst.StartCoroutine (_Post (url, uriData, postEntity, recv));
	}


	/// <summary>
	/// The static m_conneting flag lets only one post be outstanding across all instances. Later
	/// posts spin one frame at a time until the reply handler clears the flag and the connecting
	/// popup is gone.
	/// </summary>
	IEnumerator _Post(string url, UriData uriData, object postEntity, OnRecvCallback recv)
	{
		while (m_conneting || ClCvEventMgr.IsActivatedConnectingPopUpUi()) {
            yield return null;
        }

		StringBuilder str = new StringBuilder(1024);

		str.AppendFormat ("Post -> : {0} ({1})\n", uriData._uri, url);

		if (postEntity != null) {
			str.AppendFormat(postEntity.ToString ());
		}

		m_request.method = Method.POST;
		m_request.url = url;
		m_request.uri = uriData._uri;

		m_request.sendString = (postEntity == null) ? "{}" : JsonWriter.Serialize (postEntity);

		// Auth fields are added before encryption, so on encrypted routes they travel inside the
		// ciphertext.
		m_request.sendString = _AddAuthKey (m_request.sendString);
		
		m_request.uriFormat = uriData._uriFormat;

        // Encryption applies only when the client's encrypted setting is on and the route is not
        // excluded by IsEncryptTargetUrl.
        if (IsEncryptTargetUrl(m_request.uriFormat) && ClientConstDataMgr.Instance._isEncrypted)
        {
            string encrpytedSendString = Encrypter.Instance.Encrypt(m_request.sendString);
            m_request.sendString = encrpytedSendString;
        }

        // The reply handler reads this field, not the request, to decide whether the reply needs
        // decrypting.
        m_recentUriFormat = uriData._uriFormat;

		m_onRecv = recv;

		m_conneting = true;

		NetworkSystem.instance.Request (this);

        if(!RbDebug._setting._isDebug || (RbDebug._setting._isDebug && !RbDebug._setting._useCustomRecvData))
        {
            // コネクティングポップアップ表示.
            ClCvEventMgr.SendActivateConnectingPopUpUiEvent(null);
        }
	}


    /// <summary>
    /// Returns true for every uriFormat except the version-check route.
    /// </summary>
    private bool IsEncryptTargetUrl(string targetUrl)
    {
        bool isEncryptTarget = true;

        if (targetUrl == "/version/check2")
        {
            isEncryptTarget = false;
        }

        return isEncryptTarget;
    }


	/// <summary>
	/// Each call creates a new ClientResource, so each post gets its own request number and retry
	/// count.
	/// </summary>
	public static void Post(UriData uriData, object postEntity, OnRecvCallback recv)
	{
		string url = GetUrl (uriData._uriFormat);

		ClientResource res = new ClientResource ();

		res.Post (url, uriData, postEntity, recv);
	}


	public static void Post(UriData uriData, OnRecvCallback recv)
	{
		Post (uriData, null, recv);
	}


	/// <summary>
	/// Compares the request's unformatted uriFormat against RestUri.s_NIRequests. A match removes
	/// the cancel button from the network-error popup.
	/// </summary>
	protected bool _IsNIRequest()
	{
		if (string.IsNullOrEmpty (m_request.uriFormat))
			return false;
		
		foreach (string s in RestUri.s_NIRequests) 
		{
			if (s.Equals (m_request.uriFormat))
				return true;
		}

		return false;
	}


	/// <summary>
	/// Called with the raw status and body. It clears the connecting popup, decrypts unless the
	/// route is version check or the MyCard purchase check, then either invokes the callback or
	/// picks an error path. Every path clears m_conneting before doing anything else.
	/// </summary>
	public void _RecvResponseData(int status, string recvString)
	{
		ClCvEventMgr.SendDeactivateConnectingPopUpUiEvent (null);

        string decryptedRecvString = null;

        if (m_recentUriFormat == "/version/check2" || m_recentUriFormat == "/billing/{0}/checkBuyCacheMyCard")
        {
            decryptedRecvString = recvString;
        }
        else
        {
            if (ClientConstDataMgr.Instance._isEncrypted)
            {
                decryptedRecvString = Encrypter.Instance.Decrypt(recvString);
            }
            else
            {
                decryptedRecvString = recvString;
            }
        }

        m_response = new Response(status, decryptedRecvString);

		bool isSuccess = !m_response.HasError();

		if (isSuccess) {
			m_conneting = false;

			if (m_onRecv != null) {
                m_onRecv(m_response);
			}
		} else {
			m_conneting = false;

			System.Text.StringBuilder errorStr = new System.Text.StringBuilder (1024);

			errorStr.Append ("<- Res : Error. status : " + m_response.status + " " + m_response.exceptionString + "\n");

			if (m_response.error != null) {
                
                errorStr.Append ("errorCode : " + m_response.error.code + ", errorDesc : " + m_response.error.description + "\n");
			}

            bool isNiRequest = _IsNIRequest();

            // Statuses 500, 404 and 599, and code 40 inside a 290 reply, are retried silently.
            // This happens while fewer than two silent retries have run and less than 6 seconds
            // have passed since sending. For example, two fast 500 replies give silent retries 1
            // and 2, and the third reply shows the popup. Status 598 and code 44 skip the silent
            // retries.
            if (m_response.hasRetryableError)
            {
                if (m_response.status == 500 || m_response.status == 404 || m_response.status == 599 || (m_response.error != null && m_response.error.code == 40))
                {
                    if (m_retryCnt < 2 && Time.realtimeSinceStartup - m_sendTime < 6f)
                    {
                        MsgPopUpUi_ClickRetryBtCb();
                        return;
                    }
                    else
                    {
                        // The count becomes -1 so that clicking retry raises it to 0, allowing two
                        // more silent retries. The clock restarts at popup time, not at the click.
                        m_retryCnt = -1;
                        m_sendTime = Time.realtimeSinceStartup; 
                    }
                }

                List<BtData> btDatas = new List<BtData>();

                btDatas.Add(new BtData("retry", new CallbackType(MsgPopUpUi_ClickRetryBtCb), true, true));

                bool isNotClose = true;

                // Without a cancel button, the popup is created with isNotClose set, so the user
                // can only retry.
                if (!isNiRequest)
                {
                    btDatas.Add(new BtData("cancel", null, true, true));

                    isNotClose = false;
                }

                string rawCap = CoreCapDbMgr.GetCap("network_error", new object[] { m_response.status });
                MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, rawCap, btDatas, MsgPopUpUiType.CloseByTouch, null, isNotClose);
                CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(msgPopUpUiData));
                ClCvEventMgr.SendNetworkErrorEvent();
                return;
            }

            if (m_response.error != null)
            {
                if (ErrorDefine.IsExistServerErrorCode(m_response.error.code))
                {
                    ErrorDefine.ServerError serverError = ErrorDefine.ServerErrDic[m_response.error.code];

                    // For the server-down code, the error description is parsed as JSON carrying
                    // the maintenance window and a link.
                    if (serverError._code == ErrorDefine.SERVER_DOWN._code)
                    {
                        ServerDownData serverDownData = JsonReader.Deserialize<ServerDownData>(m_response.error.description);
                        ClientViewFunc.ActivateServerDownErrorPopUpUi(serverDownData.serverDownBeginTime, serverDownData.serverDownEndTime, serverError._isCoreCap, serverError._capId, serverDownData.serverDownUrl);
                    }
                    else
                    {
                        ClCvEventMgr.SendResponseStatusErrorEvent();
                        ClientViewFunc.ActivateErrorPopUpUi(serverError);
                    }
                }
                else
                {
                    // 上記以外のサーバーエラーは実装されていない
                }
            }
            else
            {
                ClCvEventMgr.SendResponseStatusErrorEvent();
                ClientViewFunc.ActivateErrorPopUpUi(ErrorDefine.INVALID_ERROR_CODE, m_response.status);
            }
        }
    }


    /// <summary>
    /// Resends the same Request object, with its already serialized, authed and possibly encrypted
    /// body, without going back through _Post. The response is cleared so GetResponse returns null
    /// until the next reply.
    /// </summary>
    void MsgPopUpUi_ClickRetryBtCb()
    {
        if (!RbDebug._setting._isDebug || (RbDebug._setting._isDebug && !RbDebug._setting._useCustomRecvData))
        {
            ClCvEventMgr.SendActivateConnectingPopUpUiEvent();
        }

        m_response = null;

        m_retryCnt++;

        NetworkSystem.instance.Request(this);
    }


    public Request GetRequest()
	{
		return m_request;
	}


	public Response GetResponse()
	{
		return m_response;
	}


	public static string GetUrl (string uri)
	{
		return ClientConstDataMgr.Instance.GetServerUrl(uri);
	}


	/// <summary>
	/// Prefixes the API version and then fills placeholders. With version "v2", format "/user/{0}"
	/// and value 5, the result is "/v2/user/5". UriData keeps the raw format for encryption and NI
	/// checks.
	/// </summary>
	public static UriData GetUri(string uriFormat, params object[] values)
	{
        string rawVer = string.Empty;

        if (uriFormat != "/version/check2")
        {
            rawVer = m_serverApiVer;
        }

        string preUri = (m_serverApiVer.Length == 0) ? uriFormat : string.Format("/{0}{1}", rawVer, uriFormat);

        UriData uriData = new UriData(string.Format(preUri, values), uriFormat);

        return uriData;
    }


    private Request m_request;

	private Response m_response;

    // Post中フラグ 音の要求などに応じて消えるのはよくないのでstatic.
    private static bool m_conneting;

    /// <summary>
    /// Shared by all instances, so request numbers stay distinct within one session.
    /// </summary>
    private static int s_reqNoGenerator;

	private int m_reqNo;

    private int m_retryCnt;

    private string m_responseText;

    private static string m_serverApiVer;

    private static string m_serverAuthKey;

    private static int m_langType;

    private static int m_devGroupId;

    private float m_sendTime;

    private string m_recentUriFormat;

    private OnRecvCallback m_onRecv;
}


/// <summary>
/// A plain holder that ClientResource fills field by field before handing it to NetworkSystem.
/// </summary>
public class Request
{
	public Request()
	{
	}


	public Request(Method method, string url, string uri, string sendString)
	{
		this.method = method;
		this.url = url;
		this.uri = uri;
		this.sendString = sendString;
	}


	public Method method;

	public string url;

	public string uri;

	public string sendString;

    public string uriFormat;
}


/// <summary>
/// Classifies a status code. 290 means the body holds a ServerErrorData, and codes 40 or 44 in it
/// are marked retryable. Other 2xx statuses are success. Other statuses keep the body as
/// exceptionString, and 404, 500, 598 and 599 are marked retryable.
/// </summary>
public class Response
{
	public Response(int status, string recvString)
	{
		this.status = status;

		this.recvString = recvString;
		
		hasRetryableError = false;

		if (status == 290) {
			error = new ServerErrorData ();

			// The deserialized object replaces the default one created just above, so error holds
			// whatever the body parses to.
			error = JsonReader.Deserialize<ServerErrorData>(recvString);

			if (error.code == 40 || error.code == 44) {
				hasRetryableError = true;
			}
		}
		else if (status >= 200 && status < 300) {
		}
		else {
			if (status == 404 || status == 500) {
				hasRetryableError = true;
			}
            else if (status == 598)
            {
                hasRetryableError = true;
            }
            else if (status == 599)
            {
                hasRetryableError = true;
            }

            exceptionString = recvString;
		}
	}


	/// <summary>
	/// 290 counts as an error even though it lies in the 2xx range.
	/// </summary>
	public bool HasError()
	{
		bool isSuccess = (status != 290 && status >= 200 && status < 300);

		return !isSuccess;
	}


	public int status;

	public ServerErrorData error;

	public bool hasRetryableError = false;

	public string recvString = string.Empty;

	public string exceptionString = string.Empty;
}


public class UriData
{
    public UriData(string uri, string uriFormat)
    {
        _uri = uri;

        _uriFormat = uriFormat;
    }

    // クライアントリソース生成に必要
    // フォーマットを当てたURIのみでは、足りない場合がある

    public string _uri { get; private set; }

    public string _uriFormat { get; private set; }
}


/// <summary>
/// Lazily created singleton using AES in CBC mode with PKCS7 padding. Key and IV are the UTF-8
/// bytes of the constants below, so every message uses the same key and IV.
/// </summary>
public class Encrypter
{
    private Encrypter()
    {
        _aesManaged = new System.Security.Cryptography.AesManaged();
        _aesManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
        _aesManaged.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

        /*
        BlockSize（今のところ 128bit しか使われない）
        KeySize（デフォルトは 256bit）
         */

        _aesManaged.KeySize = 256;
        _aesManaged.Key = System.Text.Encoding.UTF8.GetBytes(m_rawKey);
        _aesManaged.IV = System.Text.Encoding.UTF8.GetBytes(m_rawIV);
    }


    static Encrypter _instance = null;


    public static Encrypter Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Encrypter();
            }

            return _instance;
        }
    }


    /// <summary>
    /// Returns Base64 of the ciphertext. A new encryptor is created on each call, so each message
    /// starts from the configured IV.
    /// </summary>
    public string Encrypt(string str)
    {
        var encryptor = _aesManaged.CreateEncryptor(); // 暗号化オブジェクトを作る
        var bytes = System.Text.Encoding.UTF8.GetBytes(str); // stringをbyte配列に変更
        var encrypted = encryptor.TransformFinalBlock(bytes, 0, bytes.Length); // byte配列を暗号化
        return System.Convert.ToBase64String(encrypted); // 暗号化されたbyte配列をBase64にして返す
    }


    /// <summary>
    /// Null or empty input is returned as is. Input that is not valid Base64 throws FormatException
    /// and is also returned unchanged, so plain error bodies pass through.
    /// </summary>
    public string Decrypt(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        else
        {
            try
            {
                var decryptor = _aesManaged.CreateDecryptor();
                var bytes = System.Convert.FromBase64String(str);
                var decrypted = decryptor.TransformFinalBlock(bytes, 0, bytes.Length);
                return System.Text.Encoding.UTF8.GetString(decrypted);
            }
            catch (System.FormatException)
            {
                return str;
            }
        }
    }


    System.Security.Cryptography.AesManaged _aesManaged;

    const string m_rawKey = "PLACEHOLDER_AES_KEY_32_BYTES____";

    const string m_rawIV = "PLACEHOLDER_IV16";
}
