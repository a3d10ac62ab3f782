/*
 * Carries out invite sharing: SMS and mail go through UnityToAndroid with download links appended
 * to the text, clipboard and store use the same bridge, and the line message opens a URL with the
 * escaped text appended.
 */
using UnityEngine;

public class InviteScene_Native_Plugin : MonoBehaviour
{
	void Awake()
	{

	}

	void OnDisable()
	{

	}

	public void SendSMS(string messageStr)
	{
		messageStr = AddDownLinkMessage(messageStr);
		UnityToAndroid.SendSms (messageStr);
	}

	public void SendMail(string subject, string messageBody)
	{
		messageBody = AddDownLinkMessage(messageBody);
		UnityToAndroid.SendEmail (subject, messageBody);
	}

	public void ClipBoardCopy(string code)
	{
		UnityToAndroid.ClipBoardCopy (code);
	}

	public void GoToStore()
	{
		string url = ClientViewConst._urlData._userReviewUrl;
		UnityToAndroid.CallWebBrowser (url);
	}

	/// <summary>
	/// Appends the iOS and Android download links, each on its own line, after the given text.
	/// </summary>
	public string AddDownLinkMessage(string msg)
	{
		string addDownloadLinkMsg = msg;

		msg = addDownloadLinkMsg + "\n IOS:" + ClientViewConst._urlData._iosDownloadUrl + "\n Andorid:" + ClientViewConst._urlData._androidDownloadUrl;

		return msg;
	}

	public void SendLine(string message)
	{
		Application.OpenURL (ClientViewConst._urlData._lineButtonUrl + WWW.EscapeURL (message));
	}
}
