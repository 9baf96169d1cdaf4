/*
 * Shares text or a screenshot through an Android send intent shown in the app chooser. Init must
 * run first, since it fixes the one capture file under the persistent data path that both capture
 * and share use. Each share builds a SEND intent of the right MIME type, adds extras, wraps it in
 * a chooser and starts it from Unity's current activity.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Shares text or a screen capture through Android's ACTION_SEND intent and the app chooser. Sits on
/// UModule's GameObject.
/// </summary>
public class ShareManager : MonoBehaviour
{
    private string mCapturePath;

    public void Init()
    {
        mCapturePath = Path.Combine(Application.persistentDataPath, "capture.png");
    }

    public void CaptureScreen()
    {
        ScreenCapture.CaptureScreenshot(mCapturePath);
    }

    public void SendShareCaptureWithRecord()
    {
        CaptureScreen();
        SendShareCaptureNoRecord();
    }

    /// <summary>
    /// Shares the file of the last CaptureScreen without capturing again.
    /// </summary>
    public void SendShareCaptureNoRecord()
    {
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + mCapturePath);
        AndroidJavaObject intent = NewIntent("image/png");
        // putExtra returns the intent itself, hence the object-typed Call; the result is not
        // needed.
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", uri);
        StartChooser(intent);
    }

    public void SendShare(string _title, string _contents)
    {
        AndroidJavaObject intent = NewIntent("text/plain");
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.SUBJECT", _title);
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", _contents);
        StartChooser(intent);
    }

    private AndroidJavaObject NewIntent(string _type)
    {
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
        intent.Call<AndroidJavaObject>("setType", _type);
        return intent;
    }

    private void StartChooser(AndroidJavaObject _intent)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        // The chooser lets the user pick the receiving app, under the given title.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", _intent, "공유하기");
        activity.Call("startActivity", chooser);
    }
}
