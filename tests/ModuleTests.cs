/*
 * Drives the example program end to end under xUnit. Each test resets the scene, feeds button or
 * key names to Program.Run, and checks the printed output and the Text objects left on screen.
 * Capture swaps Console.Out around a call, and Shown reads a Text by its GameObject name. Static
 * state a test changes is reset by the next Run or restored in a finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine and the example's scenes are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ModuleTests
{
    /// <summary>
    /// Counts how often Done is reached; MyGoogle's callbacks arrive through SendMessage by the
    /// name Done, so the private method is still found.
    /// </summary>
    class Probe : MonoBehaviour
    {
        public int calls;
        void Done() { calls++; }
    }

    static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The finally puts the real console back even when the action throws, so later output is
        // not lost.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // Starts the example afresh, types the lines, and returns what it printed.
    static string Run(params string[] lines)
    {
        // Time lookups go to loopback, where nothing listens outside the NIST test, so GetNistTime
        // falls back to the clock without leaving the machine.
        MyUtil.nistHost = "127.0.0.1";
        // Every object from an earlier run, including ones kept across scene loads, is destroyed
        // so the program builds its scenes from scratch.
        foreach (Component component in Object.FindObjectsOfType<Component>()) Object.Destroy(component.gameObject);
        return Capture(() => Program.Run(new StringReader(string.Join("\n", lines))));
    }

    static string Shown(string name)
    {
        return Object.FindObjectsOfType<Text>().First(text => text.gameObject.name == name).text;
    }

    [Fact]
    public void StartupSchedulesAlarmsShowsNoticeAndTime()
    {
        string output = Run();
        // All five alarm slots 0 to 4 are cancelled, then three are set at 86400, 172800 and
        // 259200 seconds, that is one, two and three days ahead.
        Assert.Contains("NotiManager.CancelAlarm([0, 1, 2, 3, 4])", output);
        Assert.Contains("StartAlarm(0, Color Breaker, Color Breaker, 선물을 받았습니다(3시간 동안 가능)., 86400)", output);
        Assert.Contains("StartAlarm(1, Color Breaker, Color Breaker, 선물을 받았습니다(3시간 동안 가능)., 172800)", output);
        Assert.Contains("StartAlarm(2, Color Breaker, Color Breaker, 선물을 받았습니다(3시간 동안 가능)., 259200)", output);
        Assert.Contains("Util.ShowMessage(공지, 새로운 스테이지가 추가되었습니다., 확인, UModule, )", output);
        Assert.DoesNotContain("show promotion", output);
        Assert.True(UModule.instance.objSceneLoader.activeSelf);
        Assert.EndsWith(", isAuto : True", Shown("txtTime"));
    }

    [Fact]
    public void LogKeepsTheLastTwentyLines()
    {
        Run();
        for (int i = 0; i <= 20; i++) LogManager.Instance.AddLog("line" + i);
        LogManager.Instance.AddLogVideo("video");
        // Twenty-one lines go in and line0 is dropped, leaving line1 to line20, each ending in a
        // newline.
        Assert.Equal(string.Concat(Enumerable.Range(1, 20).Select(i => "line" + i + "\n")), Shown("txtLog"));
        Assert.Equal("video\n", Shown("txtLogVideo"));
    }

    [Fact]
    public void NistTimeIsReadFromTheDaytimeServerElseTheClock()
    {
        MyUtil.nistHost = "127.0.0.1";
        TcpListener server = new TcpListener(IPAddress.Loopback, 13);
        server.Start();
        Task.Run(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                using (TcpClient client = server.AcceptTcpClient())
                {
                    byte[] line = System.Text.Encoding.ASCII.GetBytes("\n59217 21-01-03 12:00:00 00 0 0 0.0 UTC(NIST) * \n");
                    client.GetStream().Write(line, 0, line.Length);
                }
            }
        });
        try
        {
            // After Trim and Split(' '), parts[1] is 21-01-03 and parts[2] is 12:00:00, read as
            // UTC: 2021-01-03 12:00. The listener answers twice, once here and once for
            // MyGetWeekOfYear.
            Assert.Equal(new DateTime(2021, 1, 3, 12, 0, 0, DateTimeKind.Utc), MyUtil.GetNistTime().ToUniversalTime());
            // That Sunday still belongs to the week that began on Monday 2020-12-28, which under
            // the first-four-day rule is week 53 of 2020.
            Assert.Equal(53, MyUtil.MyGetWeekOfYear());
        }
        finally { server.Stop(); }
        // With the listener stopped the connection fails, so the local clock comes back.
        Assert.InRange(MyUtil.GetNistTime(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void WeekRunsFromMondayToSunday()
    {
        // For Sunday 2021-01-03, diff is (7 + (0 - 1)) % 7 = 6, giving Monday 2020-12-28 at
        // midnight; EndOfWeek adds 6 days to reach the Sunday, while a Monday gives diff 0.
        Assert.Equal(new DateTime(2020, 12, 28), MyUtil.StartOfWeek(new DateTime(2021, 1, 3, 15, 0, 0), DayOfWeek.Monday));
        Assert.Equal(new DateTime(2021, 1, 3), MyUtil.EndOfWeek(new DateTime(2021, 1, 3, 15, 0, 0), DayOfWeek.Monday));
        Assert.Equal(new DateTime(2021, 1, 4), MyUtil.StartOfWeek(new DateTime(2021, 1, 4, 9, 0, 0), DayOfWeek.Monday));
    }

    [Fact]
    public void AlarmAndToastButtonsReachThePlugins()
    {
        string output = Run("BtnAlarmSet", "BtnAlarmCancel", "BtnToast", "BtnToastTop");
        Assert.Contains("NotiManager.StartAlarm(3, Color Breaker, Color Breaker, test4, 40)", output);
        Assert.Contains("NotiManager.CancelAlarm([0, 1, 2, 3])", output);
        Assert.Contains("Util.ShowToast(Toast Test)", output);
        Assert.Contains("Util.ShowToastTop(Toast Top Test, 0)", output);
    }

    [Fact]
    public void PackageListIsLoggedAndChecked()
    {
        Run("BtnPackage");
        Assert.Contains("com.kakao.talk\n", Shown("txtLog"));
        Assert.True(PackageFinder.GetInstance().CheckInstalled("com.kakao.talk"));
        Assert.False(PackageFinder.GetInstance().CheckInstalled("com.example.none"));
    }

    [Fact]
    public void PlusButtonIsMadeOnce()
    {
        string output = Run("BtnPlus", "BtnPlus");
        Assert.Single(output.Split('\n'), line => line.Contains("Util.CreatePlusButton("));
    }

    [Fact]
    public void RuntimePermissionSendsTheResult()
    {
        Assert.Contains("PermissionCheck Save : True", Run("BtnPermission"));
        Assert.Equal("Permission : REQUEST_CODE_GRANTED\n", Shown("txtLogVideo"));
        // With an answer other than 9 the save is reported false; the finally restores 9 because
        // the field is static and later tests read it.
        Program.permissionResult = 8;
        try { Assert.Contains("PermissionCheck Save : False", Run("BtnPermission")); }
        finally { Program.permissionResult = 9; }
    }

    [Fact]
    public void PermissionCallbacksReachTheActions()
    {
        Run();
        AndroidJavaProxy[] listeners = null;
        // The replacement device returns the listeners array for every call and fills it only from
        // Init's seventh and eighth arguments, the check and result proxies.
        Host.device = (self, method, args) => listeners = "Init" == method ? new[] { (AndroidJavaProxy)args[6], (AndroidJavaProxy)args[7] } : listeners;
        PermissionManager pm = new PermissionManager();
        CheckEventArgs already = null;
        ErrorEventArgs failed = null;
        ResultEventArgs result = null;
        pm.OnCheckAlreadyAction = args => already = args;
        pm.OnCheckFailedAction = args => failed = args;
        pm.OnResultAction = args => result = args;
        pm.Init();
        listeners[0].Invoke("onAlready", new object[] { "CAMERA" });
        listeners[0].Invoke("onFailed", new object[] { "STORAGE", "no activity" });
        listeners[1].Invoke("onResult", new object[] { 8, new[] { "STORAGE" }, new[] { "CAMERA" } });
        Assert.Equal("CAMERA", already.permission);
        Assert.Equal(("STORAGE", "no activity"), (failed.permission, failed.message));
        Assert.Equal((8, "STORAGE", "CAMERA"), (result.requestCode, result.denined[0], result.granted[0]));
    }

    [Fact]
    public void RankingShowsTopFiveAndThePlayerOnlyWhenSignedIn()
    {
        Run("BtnLogin", "BtnRanking");
        // The leaderboard's top five fill ranker rows 0 to 4 in rank order, and the signed-in
        // player's own row reads sixth.
        Assert.Equal(new[] { "1위", "2위", "3위", "4위", "5위" }, Enumerable.Range(0, 5).Select(i => Shown("txtRankerRank" + i)));
        Assert.Equal(new[] { "Minji", "Junho", "Seoyeon", "Jisoo", "Hyun" }, Enumerable.Range(0, 5).Select(i => Shown("txtRankerName" + i)));
        Assert.Equal(new[] { "3400점", "2800점", "2100점", "1500점", "1100점" }, Enumerable.Range(0, 5).Select(i => Shown("txtRankerScore" + i)));
        Assert.Equal(("6위", "나", "1000점"), (Shown("txtUserRank"), Shown("txtUserName"), Shown("txtUserScore")));

        Run("BtnLogout", "BtnRanking");
        // Signed out, the score lists come back empty, so both the first ranker name and the
        // player name stay empty.
        Assert.Equal("", Shown("txtRankerName0") + Shown("txtUserName"));
    }

    [Fact]
    public void SavedGameLoadsWhatWasSaved()
    {
        Run("BtnLogin");
        Probe probe = new GameObject("Probe").AddComponent<Probe>();
        MyGoogle.Instance.saveData = "stage 3";
        // Save and load round-trip through the named slot; saveData is cleared in between, so its
        // restored value can only come from the read, and two Done calls prove both succeeded.
        MyGoogle.Instance.OpenForSave(probe.gameObject, "Done");
        MyGoogle.Instance.saveData = string.Empty;
        MyGoogle.Instance.OpenForLoad(probe.gameObject, "Done");
        Assert.Equal("stage 3", MyGoogle.Instance.saveData);
        Assert.Equal(2, probe.calls);
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        Run("BtnLogin", "BtnLogout");
        Probe probe = new GameObject("Probe").AddComponent<Probe>();
        MyGoogle.Instance.GetRankTop("YOUR_LEADERBOARD_ID", 5, probe.gameObject, "Done");
        Assert.Empty(MyGoogle.Instance.rankTop);
        // There are no scores after sign-out, so LoadRanks returns early, rankTop stays cleared
        // and Done is never sent.
        Assert.Equal(0, probe.calls);
    }

    [Fact]
    public void AdMobLoadsOnTheFirstPressAndShowsOnTheSecond()
    {
        string[] output = Run("BtnAdMob", "BtnAdMob").Split('\n');
        // The first press only loads, since nothing is ready yet; the second finds the ad loaded
        // and shows it.
        Assert.True(Array.FindIndex(output, line => line.StartsWith("[AdMob] load")) < Array.FindIndex(output, line => line.StartsWith("[AdMob] show")));
    }

    [Fact]
    public void VideoUsesTheConfiguredNetwork()
    {
        string output = Run("BtnVideo", "BtnVideo");
        Assert.Contains("[Unity Ads] load video\n", output);
        Assert.Contains("[Unity Ads] show video\n", output);
        Assert.DoesNotContain("[Tnk]", output);
    }

    [Fact]
    public void EscapeShowsTheExitAdAndQuits()
    {
        // BtnAD is pressed first so an interstitial is loaded for the exit to show; once the app
        // quits, Program.Run stops reading, so the toast never appears.
        string output = Run("BtnAD", "Escape", "BtnToast");
        Assert.Contains("[Tnk] show interstitial", output);
        Assert.DoesNotContain("Toast Test", output);
    }

    [Fact]
    public void ShareSendsTitleAndContents()
    {
        Run();
        string output = Capture(() => UModule.instance.SendShare("제목", "내용"));
        Assert.Contains("android.content.Intent.setType(text/plain)", output);
        Assert.Contains("android.content.Intent.putExtra(android.intent.extra.SUBJECT, 제목)", output);
        Assert.Contains("android.content.Intent.putExtra(android.intent.extra.TEXT, 내용)", output);
        Assert.Contains(".startActivity(android.content.Intent.createChooser(", output);
    }

    [Fact]
    public void ShareCaptureWritesAndSendsTheFile()
    {
        Run();
        string path = Path.Combine(Application.persistentDataPath, "capture.png");
        // Deleting first means File.Exists can only pass if this capture wrote the file.
        File.Delete(path);
        string output = Capture(() => UModule.instance.SendShareCaptureWithRecord());
        Assert.True(File.Exists(path));
        Assert.Contains("putExtra(android.intent.extra.STREAM, android.net.Uri.parse(file://" + path + "))", output);
    }
}
