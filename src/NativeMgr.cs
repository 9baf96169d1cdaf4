/*
 * Wraps two Android Java helper objects so game code can schedule and cancel local notification
 * alarms and show toasts, dialogs, message boxes and the app settings screen. Both Java objects
 * live in static fields, so every NativeMgr component shares them. Each method creates its object
 * on first use, so calls work even before Init. Alarm methods pass a request code and a delay in
 * seconds to the alarm helper, and Init cancels codes 0 through 4 at start. The remaining methods
 * forward their arguments unchanged to the utility helper.
 */
using UnityEngine;

public class NativeMgr : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance because it is static; Init always replaces it, while the other
	/// alarm methods create it only when it is null.
	/// </summary>
	static AndroidJavaObject plugin = null;
	
	public void Init()
	{
		// Unlike the other methods, this always builds a new object, then cancels request codes 0
		// to 4, which cover the codes 0 to 2 used by the multi-day schedules below.
		plugin = new AndroidJavaObject("kr.britevan.plugina.NotiManager");
		// Five int arguments resolve to the params overload, so this is one CancelAlarm call
		// carrying an array, not five separate calls.
		this.RemoveAlarm(0,1,2,3,4);
	}
	
	public void RemoveAlarm(int _requestCode)
	{
		if( null == plugin ) plugin = new AndroidJavaObject("kr.britevan.plugina.NotiManager");
		plugin.CallStatic("CancelAlarm", _requestCode);
	}
	
	public void SetAlarmThreeDays( string _msg ) 
	{
		System.DateTime date = System.DateTime.Now;
        System.DateTime alarmFirstDate = date.AddDays( 1 );
        System.DateTime alarmSecondDate = date.AddDays( 2 );
		System.DateTime alarmThirdDate = date.AddDays( 3 );

		// Subtracting now from now plus whole days gives an exact TimeSpan, because DateTime
		// arithmetic ignores daylight-saving shifts: 86400, 172800 and 259200 seconds.
		int first = (int)alarmFirstDate.Subtract(date).TotalSeconds;
		int second = (int)alarmSecondDate.Subtract(date).TotalSeconds;
		int third = (int)alarmThirdDate.Subtract(date).TotalSeconds;

		if( null == plugin ) plugin = new AndroidJavaObject("kr.britevan.plugina.NotiManager");
		// Request codes 0, 1 and 2 are the same ones RegistAlarmWeek123 uses, so the two schedules
		// share codes.
		plugin.CallStatic("StartAlarm", 0, "Color Breaker", "Color Breaker", _msg, first );
		plugin.CallStatic("StartAlarm", 1, "Color Breaker", "Color Breaker", _msg, second );
		plugin.CallStatic("StartAlarm", 2, "Color Breaker", "Color Breaker", _msg, third );
	}	
	
	
	/// <summary>
	/// Schedules one alarm _seconds from now under reqCode, which the caller chooses; codes 0 to 4
	/// are also the ones Init cancels.
	/// </summary>
	public void SetAlarm( string _msg, int reqCode, int _seconds ) 
	{
		if( null == plugin ) plugin = new AndroidJavaObject("kr.britevan.plugina.NotiManager");
		plugin.CallStatic("StartAlarm", reqCode, "Color Breaker", "Color Breaker", _msg, _seconds );
	}
	
	
	public void RemoveAlarm( params int[] list )
	{
		if( null == plugin ) plugin = new AndroidJavaObject("kr.britevan.plugina.NotiManager");
		plugin.CallStatic("CancelAlarm", list );
	}	
	
	public void RegistAlarmWeek123()
	{
		System.DateTime date = System.DateTime.Now;
        System.DateTime alarmFirstDate = date.AddDays( 7 );
        System.DateTime alarmSecondDate = date.AddDays( 14 );
		System.DateTime alarmThirdDate = date.AddDays( 21 );

		// Seven, fourteen and twenty-one days come out as 604800, 1209600 and 1814400 seconds,
		// well inside int range.
		int first = (int)alarmFirstDate.Subtract(date).TotalSeconds;
		int second = (int)alarmSecondDate.Subtract(date).TotalSeconds;
		int third = (int)alarmThirdDate.Subtract(date).TotalSeconds;

		string msg1 = string.Empty;
		string msg2 = string.Empty;
		string msg3 = string.Empty;
		
		Debug.Log("=================================================================");
		Debug.Log("alarm1 = " + first + " : " + msg1 );
		Debug.Log("alarm2 = " + second + " : " + msg2 );
		Debug.Log("alarm3 = " + third + " : " + msg3 );
		Debug.Log("=================================================================");
		
		if( null == plugin ) plugin = new AndroidJavaObject("kr.britevan.plugina.NotiManager");
			
		Debug.Log("NativeMgr : RegistAlarmWeek123");

		plugin.CallStatic("StartAlarm", 0, "Color Breaker", "Color Breaker", msg1, first );
		plugin.CallStatic("StartAlarm", 1, "Color Breaker", "Color Breaker", msg2, second );
		plugin.CallStatic("StartAlarm", 2, "Color Breaker", "Color Breaker", msg3, third );
	}	
	
	
	/// <summary>
	/// A separate static handle for the utility helper, created by the first toast, dialog,
	/// settings or time call and then shared by all instances.
	/// </summary>
	private static AndroidJavaObject pluginUtil;
	
	public void ShowToast(string _message)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowToast",_message);
	}
	
	public void ShowToast(string _message, int _length)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowToast",_message,_length);
	}

	public void ShowToastTop(string _message, int _length)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowToastTop",_message,_length);
	}

	public bool ExistBackKey()
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		return pluginUtil.Call<bool>("ExistBackKey");
	}

	public void SetPlusOneButton()
	{
		string encodedURL = "https://play.google.com/store/apps/details?id=com.example.arcade_colorbreaker";
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("CreatePlusButton", encodedURL);
	}


	public void ShowDialog(string _title, string _message, string _yesbutton, string _nobutton, string _target, string _method)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowDialog", _title, _message, _yesbutton, _nobutton, _target, _method);
	}


	/// <summary>
	/// This seven-string overload passes separate names for the positive and negative methods,
	/// while the six-string one passes a single _method.
	/// </summary>
	public void ShowDialog(string _title, string _message, string _yesbutton, string _nobutton, string _target, string _methodPositive, string _methodNegative)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowDialog", _title, _message, _yesbutton, _nobutton, _target, _methodPositive, _methodNegative);
	}

	public void ShowDialog2(string _title, string _message, string _yesbutton, string _nobutton, string _target, string _method)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowDialog2", _title, _message, _yesbutton, _nobutton, _target, _method);
	}

	public void ShowMessage(string _title, string _message, string _yesbutton, string _target, string _method)
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowMessage", _title, _message, _yesbutton, _target, _method);
	}

	public void ShowAppSetting()
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		pluginUtil.CallStatic("ShowAppSetting");
	}


	public bool GetSettingAutoTime()
	{
		if( null == pluginUtil ) pluginUtil = new AndroidJavaObject("kr.britevan.plugina.Util");
		return pluginUtil.CallStatic<bool>("isTimeAutomatic");
	}
}
