/*
 * Keeps two rolling on-screen logs, each capped at twenty entries, and writes them into two UI
 * Text fields. The first instance is kept across scene loads and later copies destroy themselves
 * in Awake. AddLog and AddLogVideo append through the shared Add helper, then rebuild the matching
 * Text with one entry per line.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

public class LogManager : MonoBehaviour
{
    private static LogManager _instance = null;
    public Text txtLog;
    public Text txtLogVideo;
    public static LogManager Instance 
    {
        get { return _instance; }
    }

    private const int MAX_LINE = 20;

    private ArrayList listLog;
    private ArrayList listLogVideo;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            // The lists exist only on the kept instance, after its Awake has run.
            Init();
        }
        else
        { 
            DestroyImmediate(gameObject);
        }
    }

    void Init()
    {
        listLog = new ArrayList();
        listLogVideo = new ArrayList();
    }

    public void AddLog(string value)
    {
        Add(listLog, value);
        RefreshLog();
    }

    public void AddLogVideo(string value)
    {
        Add(listLogVideo, value);
        RefreshLogVideo();
    }

    // Past MAX_LINE the oldest line is dropped.
    void Add(ArrayList list, string value)
    {
        list.Add(value);
        // With 20 entries, a 21st makes Count 21, so entry 0 is removed and 20 remain.
        if (list.Count > MAX_LINE)
        {
            list.RemoveAt(0);
        }
    }

    public void RefreshLog()
    {
        StringBuilder sb = new StringBuilder();

        foreach (string item in listLog)
        {
            sb.Append(item);
            sb.Append("\n");
        }

        // Every entry is followed by a newline, so the text ends with a line break.
        txtLog.text = sb.ToString();
    }

    public void RefreshLogVideo()
    {
        StringBuilder sb = new StringBuilder();

        foreach (string item in listLogVideo)
        {
            sb.Append(item);
            sb.Append("\n");
        }

        txtLogVideo.text = sb.ToString();
    }
}
