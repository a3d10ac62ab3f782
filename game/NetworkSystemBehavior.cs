/*
 * Coroutine-driven HTTP transport that sends each request with gzip, a device user agent and a
 * JSON content type. It polls every frame until the request is done or _reqTimeOutSec passes, then
 * maps the outcome to a status and returns it through ClientResource._RecvResponseData. Status 598
 * marks a timeout and 599 a failure with no response. Start publishes the instance as _inst, which
 * ClientResource uses to run its post coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using HTTP;

public class NetworkSystemBehavior : MonoBehaviour, INetworkSystemBehavior
{

    public static NetworkSystemBehavior _inst;

    // Use this for initialization
    void Start()
    {
        _inst = this;
    }


    public void Request(ClientResource res)
    {
        // Starts the timeout count that the coroutine accumulates frame by frame.
        _accTime = 0f;

        StartCoroutine(_InternalRequest(res));
    }


    protected IEnumerator _InternalRequest(ClientResource res)
    {
        Request request = res.GetRequest();

        string url = request.url + request.uri;

        HTTP.Request r;

        if (request.method == Method.GET)
        {
            r = new HTTP.Request("get", url);
        }
        else
        {
            System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
            var data = enc.GetBytes(request.sendString);

            r = new HTTP.Request("post", url, data);
        }

        r.acceptGzip = true;

        r.useCache = false;

        string agent = "gzip KaizinClient (" + SystemInfo.operatingSystem + "; " + SystemInfo.deviceModel + "; " + SystemInfo.deviceType + ")";

        // A non-zero dev group adds " DevGroup/<id>" to the user agent, e.g. " DevGroup/3".
        if (ClientResource.GetDevGroupId() != 0)
        {
            agent += " DevGroup/" + ClientResource.GetDevGroupId();
        }

        r.AddHeader("user-agent", agent);

        r.AddHeader("content-type", "application/json");

        r.Send();

        while (!r.isDone)
        {
            _accTime += Time.deltaTime;

            // With the default 20 seconds, the request is flagged as timed out and the wait ends
            // once frame times add up to 20.
            if (_accTime >= _reqTimeOutSec)
            {
                r.isTimeout = true;

                break;
            }

            yield return 0;
        }

        _accTime = 0;

        int status = 0;

        string msg = string.Empty;

        if (r.response != null)
        {  
            // A timeout overrides any status from a partial response.
            if(r.isTimeout) {
                status = 598;
            }
            else
            {
                status = r.response.status;
            }

            msg = r.response.Text;
        }
        else
        {
            // タイムアウト対応.
            if (r.isTimeout)
            {
                status = 598;
            }
            else
            {
                status = 599;
            }

            if (r.exception != null)
            {
                msg = r.exception.ToString();
            }
        }

		// Statuses 200–299 count as success here; failures and 290 bodies have literal "\n"
		// sequences turned into newlines.
		bool isSuccess = status >= 200 && status <= 299;

		if (!isSuccess || status == 290) {
			msg = msg.Replace ("\\n", "\n");
		}

		res._RecvResponseData (status, msg);
    }


    public delegate void DummyMsgBoxCallback();


    public void DummyMsgBox(DummyMsgBoxCallback cb)
    {
        StartCoroutine(InternalDummyMsgBox(cb));
    }


    private IEnumerator InternalDummyMsgBox(DummyMsgBoxCallback cb)
    {
        Debug.Log("Dummy msg box for 2 sec..");

        yield return new WaitForSeconds(2);

        cb();
    }


    // タイムアウト用.
    private float _accTime;

    public float _reqTimeOutSec = 20f; 
}
