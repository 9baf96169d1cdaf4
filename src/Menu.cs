/*
 * Handles the buttons of a menu scene, each forwarding to a singleton: MyGoogle for sign-in,
 * leaderboards, achievements and saved games; ADInfo for banner, video, exit and notice ads;
 * UModule for native toasts, alarms, permissions and the +1 button; and PackageFinder for the
 * package list. Start fills two labels with the current week number, that week's start and end
 * dates with Monday as its first day, and the clock time fetched through MyUtil. On Android,
 * Update turns a released back key into the exit ad unless a TnkAd interstitial is visible.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public Text txtTime;
    public Text txtWeekOfYear;

    private bool mbShowPlus = true;

	// Use this for initialization
	void Start ()
    {
        // GetNistTime is called once for the start date and once for the end date, and ShowTime
        // calls it again.
        txtWeekOfYear.text = string.Format("Week Of Year : {0}", MyUtil.MyGetWeekOfYear()) + "\n" 
            + MyUtil.StartOfWeek(MyUtil.GetNistTime(), System.DayOfWeek.Monday).ToString("yyyy-MM-dd") 
            + " ~ " + MyUtil.EndOfWeek(MyUtil.GetNistTime(), System.DayOfWeek.Monday).ToString("yyyy-MM-dd");	

        ShowTime();
	}

    public void BtnLogin()
    {
        MyGoogle.Instance.StartLogin();
    }

    public void BtnLogout()
    {
        MyGoogle.Instance.LogOut();
    }
	
    public void BtnLeaderboard()
    {
        MyGoogle.Instance.OpenLeaderBoard(LEADERBOARD_ID);
    }

    public void BtnAchievment()
    {
        // 업적 보기
        MyGoogle.Instance.ShowAchievements();
    }

    public void BtnSavedGamesList()
    {
        MyGoogle.Instance.ShowSelectUI();
    }

    public void BtnSavedGamesSave()
    {
        // 저장된 게임 저장
        MyGoogle.Instance.OpenForSave(gameObject, string.Empty);
    }

    public void BtnSavedGamesLoad()
    {
        // 저장된 게임 적용
        MyGoogle.Instance.OpenForLoad(gameObject, string.Empty);
    }

    public void BtnPlus()
    {
        // +1 버튼은 한 번만 생성
        if (mbShowPlus)
        {
            // mbShowPlus is a per-instance field, so a new Menu created by reloading the scene can
            // request the button again.
            UModule.instance.SetPlusOneButton();
            mbShowPlus = false;
        }
    }

    public void BtnRanking()
    {
        SceneManager.LoadScene("Ranking");
    }

    public void BtnFBLogin()
    {
    }

    public void BtnFBInvite()
    {
    }

    public void BtnAD()
    {
        ADInfo.Instance.Show();
    }

    public void BtnAdMob()
    {
        ADInfo.Instance.ShowOrLoadByName(AD.admob);
    }

    public void BtnTnk()
    {
        ADInfo.Instance.ShowOrLoadByName(AD.tnk);

    }

    public void BtnVideo()
    {
        ADInfo.Instance.ShowVideo();
    }

    public void BtnUnity()
    {
        ADInfo.Instance.ShowVideoByName(ADV.unity);
    }

    public void BtnTnkMovie()
    {
        ADInfo.Instance.ShowVideoByName(ADV.tnk);
    }

    public void BtnExit()
    {
        ADInfo.Instance.ShowExit();
    }

    public void BtnNotice()
    {
        ADInfo.Instance.ShowNotice();
    }

    public void BtnPromition()
    {
        UModule.instance.ShowPromtion();
    }

    public void BtnToast()
    {
        UModule.instance.ShowToast("Toast Test");
    }

    public void BtnToastTop()
    {
        UModule.instance.ShowToastTop("Toast Top Test", 0);
    }

    public void BtnPackage()
    {
        PackageFinder.GetInstance().GetPackageList2();
    }

    public void BtnPermission()
    {
        UModule.instance.RuntimePermission();
    }

    public void BtnAlarmSet()
    {
        // Sets four alarms with request codes 0 to 3, due after 10, 20, 30 and 40 seconds.
        UModule.instance.SetAlarm("test1", 0, 10);
        UModule.instance.SetAlarm("test2", 1, 20);
        UModule.instance.SetAlarm("test3", 2, 30);
        UModule.instance.SetAlarm("test4", 3, 40);
    }

    public void BtnAlarmCancel()
    {
        // Uses the same request codes 0 to 3 that BtnAlarmSet gave, through the params overload.
        UModule.instance.RemoveAlarm(0, 1, 2, 3);
    }

    private void ShowTime()
    {
        System.DateTime now = MyUtil.GetNistTime();
        // The backslash escapes the space so it is printed literally; the auto-time flag is read
        // from the device setting through UModule.
        txtTime.text = now.ToString("yyyy-MM-dd\\ HH:mm:ss") + ", isAuto : " + UModule.instance.GetSettingAutoTime();
    }

    void Update()
    {
        // Unity maps the Android back button to KeyCode.Escape, so the check runs only on that
        // platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // 동영상 광고 출력중에는 back 버튼 무시
                if (!TnkAd.Plugin.Instance.isInterstitialAdVisible())
                {
                    ADInfo.Instance.ShowExit();
                }
            }
        }
    }
}
