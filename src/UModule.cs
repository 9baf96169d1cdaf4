/*
 * Acts as a persistent singleton front for three components on its own GameObject, IgaManager,
 * ShareManager and NativeMgr, which Init fetches and initializes from Start. Init then schedules a
 * three-day gift alarm and runs the launch check, which may show the promotion before activating
 * the scene loader object. Most calls only forward to one component; toast, dialog, message and
 * the three-day alarm are skipped when mbEnableNative is false, while the other alarm calls,
 * sharing, the +1 button, the promotion and the auto-time check are not.
 */
using UnityEngine;


public class UModule : MonoBehaviour
{
    /// <summary>
    /// Public static field, filled by the first Awake.
    /// </summary>
    public static UModule instance = null;

    private IgaManager mIgaWorks;
    private ShareManager mShare;
    private NativeMgr mNative;

    public GameObject objSceneLoader;

    private bool mbEnableNative = true;

    void Awake()
    {
        // The first instance claims the field; any later copy destroys its own GameObject.
        if (null == instance)
        {
            instance = this;
        }
        else if (this != instance)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }
    
    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Keeps the screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The flag is set to true here, so the component setup below runs on every Init.
        mbEnableNative = true;

		if (mbEnableNative)
		{
			// GetComponent returns null when a component is missing from this GameObject, and the
			// Init call on it would then throw.
			mIgaWorks = GetComponent<IgaManager>();
			mShare = GetComponent<ShareManager>();
			mNative = GetComponent<NativeMgr>();

			mIgaWorks.Init();
			mShare.Init();
			mNative.Init();
		}

        // Runs after the components are fetched, because both this call and CheckStatus use them.
        SetAlarmThreeDays("선물을 받았습니다(3시간 동안 가능).");

        CheckStatus();
    }

    /// <summary>
    /// 런타임 퍼미션 체크
    /// </summary>
    public void RuntimePermission()
    {
        PermissionManager pm = new PermissionManager();
        // The callback is found by its name, so renaming PermissionCheckCallback breaks the link.
        pm.InitWithCallback(gameObject, "PermissionCheckCallback");
        pm.CheckPermissions(new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" });
    }

    public void PermissionCheckCallback(bool _save)
    {
        Debug.Log("PermissionCheck Save : " + _save);

        if (_save)
        {
        }
    }

    /// <summary>
    /// Every path ends by activating objSceneLoader; only the promotion depends on the checks.
    /// </summary>
    private void CheckStatus()
    {
        // 무조건 시작
        if (!mbEnableNative)
        {
            objSceneLoader.SetActive(true);
            return;
        }
        
        if (!MyUtil.CheckInternet())
        {
            // 인터넷 연결 없으면 바로 시작
            objSceneLoader.SetActive(true);
            return;
        }

        // 설정 체크 완료 및 공지를 바로 띄우지 않으면 프로모션 띄운다.
        if (ADInfo.Instance.GetReadyNotice() && ADInfo.Instance.GetReadyAdSetting() && !ADInfo.Instance.ShowNotice())
        {
            mIgaWorks.ShowPromtion();
        }

        objSceneLoader.SetActive(true);
    }

    // Promtion Show
    public void ShowPromtion()
    {
        mIgaWorks.ShowPromtion();
    }

    public void SetPlusOneButton()
    {
        mNative.SetPlusOneButton();
    }

    public void ShowToast(string _msg)
    {
        if (mbEnableNative)
        {
            mNative.ShowToast(_msg);
        }
    }

    public void ShowToast(string _msg, int _length)
    {
        if (mbEnableNative)
        {
            mNative.ShowToast(_msg, _length);
        }
    }

    public void ShowToastTop(string _msg, int _length)
    {
        if (mbEnableNative)
        {
            mNative.ShowToastTop(_msg, _length);
        }
    }

    public void ShowDialog(string _title, string _message, string _yesbutton, string _nobutton, string _target, string _method)
    {
        if (mbEnableNative)
        {
            mNative.ShowDialog(_title, _message, _yesbutton, _nobutton, _target, _method);
        }
    }

    public void ShowMessage(string _title, string _message, string _yesbutton, string _target, string _method)
    {
        if (mbEnableNative)
        {
            mNative.ShowMessage(_title, _message, _yesbutton, _target, _method);
        }
    }

    public void SetAlarmThreeDays(string _msg)
    {
        if (!mbEnableNative)
        { 
            return;
        }

        mNative.SetAlarmThreeDays(_msg);
    }

    /// <summary>
    /// A call with one int picks this overload over the params one, which handles several codes
    /// such as 0, 1, 2, 3.
    /// </summary>
    public void RemoveAlarm(int _reqCode)
    {
        mNative.RemoveAlarm(_reqCode);
    }

    /// <summary>
    /// 알람 설정.
    /// </summary>
    /// <param name="_msg"></param>
    /// <param name="_reqCode"></param>
    /// <param name="_seconds"></param>
    public void SetAlarm(string _msg, int _reqCode, int _seconds)
    {
        mNative.SetAlarm(_msg, _reqCode, _seconds);
    }

    public void RemoveAlarm(params int[] list)
    {
        mNative.RemoveAlarm(list);
    }

    public void CaptureScreen()
    {
        mShare.CaptureScreen();
    }

    /// <summary>
    /// 스크린 캡쳐
    /// </summary>
    public void SendShareCaptureWithRecord()
    {
        mShare.SendShareCaptureWithRecord();
    }

    /// <summary>
    /// 스크린 캡쳐
    /// </summary>
    public void SendShareCaptureNoRecord()
    {
        mShare.SendShareCaptureNoRecord();
    }

    /// <summary>
    /// 공유하기
    /// </summary>
    /// <param name="_title"></param>
    /// <param name="_contents"></param>
    public void SendShare(string _title, string _contents)
    {
        mShare.SendShare(_title, _contents);
    }

    /// <summary>
    /// 자동 시간, 날짜 설정 가져오기.
    /// </summary>
    /// <returns></returns>
    public bool GetSettingAutoTime()
    {
        // Menu shows this value beside the clock.
        return mNative.GetSettingAutoTime();
    }
}
