/*
 * Copies text to the Android system clipboard. The constructor gets the Unity player's current
 * activity once. SetClipBoard asks that activity for the clipboard service and sets its text. On
 * other platforms the constructor leaves the Java handles null and SetClipBoard returns at once.
 */
using UnityEngine;

public class AndroidClipboardTool
{
    AndroidJavaClass _unityPlayer;
    AndroidJavaClass _customActivity;
    AndroidJavaObject _currentActivity;

    public AndroidClipboardTool()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            _unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _currentActivity = _unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    /// <summary>
    /// Set TextToClipBoard
    /// </summary>
    /// <param name="stringText">복사할 텍스트</param>
    public void SetClipBoard(string stringText)
    {
        // The early return keeps non-Android builds from touching the Java handles, which are only
        // created on Android.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidJavaObject _clipboard = _currentActivity.Call<AndroidJavaObject>("getSystemService", "clipboard");
        _clipboard.Call("setText", stringText);
        // Both Java handles taken in the constructor are released once the clipboard text has been
        // set.
        _currentActivity.Dispose();
        _unityPlayer.Dispose();

    }

}
