// The start: it does the engine's part. It builds the scenes' objects as their scene files would,
// runs the frames, sends each typed button name to the scene's button object as the UI's buttons do
// (a key name, Escape or Home, presses that key instead), prints every Text after each line, and
// answers as the phone where a job reads an answer.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    // The phone's installed apps: package name and label.
    static readonly string[][] apps =
    {
        new[] { "com.android.chrome", "Chrome" },
        new[] { "com.kakao.talk", "카카오톡" },
        new[] { "com.google.android.youtube", "YouTube" },
    };

    // The phone's answer to a permission request: REQUEST_CODE_GRANTED.
    public static int permissionResult = 9;

    static AndroidJavaProxy checkListener;
    static AndroidJavaProxy resultListener;
    static string built;
    static GameObject buttons;
    static bool quit;

    static Program()
    {
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Host.device = Phone;
        quit = false;
        built = null;
        SceneManager.LoadScene("Common");
        string line = string.Empty;
        while (true)
        {
            KeyCode key = KeyCode.None;
            if (Enum.GetNames(typeof(KeyCode)).Contains(line))
            {
                key = Enum.Parse<KeyCode>(line);
            }
            else if (0 < line.Length)
            {
                buttons.SendMessage(line);
            }
            Frame(key);
            if (quit || null == (line = input.ReadLine()))
            {
                return;
            }
            line = line.Trim();
        }
    }

    static void Frame(KeyCode key)
    {
        Host.RunFrame(key);
        // A scene loaded in the frame is built now, and runs its first frame.
        while (built != SceneManager.GetActiveScene().name)
        {
            Build(built = SceneManager.GetActiveScene().name);
            Host.RunFrame(KeyCode.None);
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
    }

    static void Build(string scene)
    {
        if ("Ranking" == scene)
        {
            RankManager rank = (buttons = new GameObject("RankManager")).AddComponent<RankManager>();
            rank.imgUser = Make<Image>("imgUser");
            rank.txtUserRank = Make<Text>("txtUserRank");
            rank.txtUserName = Make<Text>("txtUserName");
            rank.txtUserScore = Make<Text>("txtUserScore");
            rank.imgRanker = Five<Image>("imgRanker");
            rank.txtRankerRank = Five<Text>("txtRankerRank");
            rank.txtRankerName = Five<Text>("txtRankerName");
            rank.txtRankerScore = Five<Text>("txtRankerScore");
            return;
        }

        GameObject sceneLoader = new GameObject("SceneLoader");
        sceneLoader.SetActive(false);
        GameObject module = new GameObject("UModule");
        module.AddComponent<UModule>().objSceneLoader = sceneLoader;
        module.AddComponent<IgaManager>();
        module.AddComponent<ShareManager>();
        module.AddComponent<NativeMgr>();

        LogManager log = new GameObject("LogManager").AddComponent<LogManager>();
        if (log)
        {
            // The log's Texts are its children in the scene, so they are kept with it.
            log.txtLog = Make<Text>("txtLog");
            log.txtLogVideo = Make<Text>("txtLogVideo");
            UnityEngine.Object.DontDestroyOnLoad(log.txtLog.gameObject);
            UnityEngine.Object.DontDestroyOnLoad(log.txtLogVideo.gameObject);
        }

        Menu menu = (buttons = new GameObject("Menu")).AddComponent<Menu>();
        menu.txtTime = Make<Text>("txtTime");
        menu.txtWeekOfYear = Make<Text>("txtWeekOfYear");
    }

    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static T[] Five<T>(string name) where T : Component, new()
    {
        return Enumerable.Range(0, 5).Select(i => Make<T>(name + i)).ToArray();
    }

    // The phone's side of the Java calls whose answers the jobs read.
    static object Phone(object self, string method, object[] args)
    {
        switch (method)
        {
            case "isTimeAutomatic":
                return true;
            case "getInstalledApplications":
                return apps;
            case "size":
                return ((string[][])self).Length;
            case "get":
                return ((string[][])self)[(int)args[0]];
            case "packageName":
                return ((string[])self)[0];
            case "getApplicationLabel":
                return ((string[])args[0])[1];
            case "Init":
                checkListener = (AndroidJavaProxy)args[6];
                resultListener = (AndroidJavaProxy)args[7];
                return null;
            case "CheckPermissions":
                foreach (object permission in args)
                {
                    checkListener.Invoke("onNonExplain", new object[] { permission });
                }
                return resultListener.Invoke("onResult", new object[] { permissionResult });
        }
        return null;
    }
}
