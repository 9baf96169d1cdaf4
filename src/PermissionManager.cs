/*
 * Bridges a Java permission-check object to C# events. Init or InitWithCallback creates a check
 * listener and a result listener, subscribes this class's handler methods to their events, and
 * hands both listeners and the dialog texts to the Java Init. The Java side then calls back
 * through those listeners. Each handler logs and forwards the event args to the matching public
 * Action field when one is set. The check and request methods only pass through to the Java object
 * and do nothing when it is null.
 */
using UnityEngine;
using System;

public class PermissionManager
{
	/// <summary>
	/// Created in the constructor; every public method tests it for null before calling into Java.
	/// </summary>
	AndroidJavaObject permissionCheck = null;
	
	IPermissionCheckListener checkListener = null;
	IPermissionResultListener resultListener = null;
	

	/// 설명이 있는 권한
	public System.Action<CheckEventArgs> OnCheckExplainAction = (CheckEventArgs objectParam) => {};
	/// 설명이 없는 권한
	public System.Action<CheckEventArgs> OnCheckNonExplainAction = null;
	/// 이미 설정 완료된 권한
	public System.Action<CheckEventArgs> OnCheckAlreadyAction = null;
	/// 설정하다 오류가 난 권한
	public System.Action<ErrorEventArgs> OnCheckFailedAction = null;
	/// 설정한 뒤 받은 리스폰스 (허가 or 거부)
	public System.Action<ResultEventArgs> OnResultAction = null;
	
	
	public PermissionManager()
	{
		permissionCheck = new AndroidJavaObject("kr.britevan.plugina.permission.PermissionCheckUnity");
	}
	
	public void Init()
	{
		if( null != permissionCheck )
		{
			// Each call creates new listener objects and subscribes the handlers to them afresh.
			checkListener = new PermissionCheckListener();
			resultListener = new PermissionResultListener();

			checkListener.OnExplain += OnCheckExplain;
			checkListener.OnNonExplain += OnCheckNonExplain;
			checkListener.OnAlready += OnCheckAlready;
			checkListener.OnFailed += OnCheckFailed;
			resultListener.OnResult += OnRequestResult;
			
			// Texts for the confirmation and failure dialogs, passed positionally to the Java Init
			// in this order: title, message, confirm button, failure message, settings button,
			// cancel button.
			string strConfirmtitle = "안내";
			string strConfirmMsg = "게임진행정보를 저장하기 위해 저장권한이 필요합니다.";
			string strConfirmBtn = "확인";
			string strFailedMsg = "권한이 부족할 경우 실행 중 오류가 발생할 수 있습니다\n설정을 누르신 후 '권한' 메뉴에서\n변경하실 수 있습니다.";
			string strSettingBtn = "설정";
			string strCancelBtn = "닫기";
			
			// The listeners are AndroidJavaProxy objects, so the Java side can invoke their
			// callback methods directly.
			permissionCheck.Call("Init",strConfirmtitle, strConfirmMsg, strConfirmBtn, strFailedMsg, strSettingBtn, strCancelBtn, checkListener, resultListener);
		}
		else
		{
			Debug.Log("Permission Check Init Failed.");
			
		}
	}

	public void InitWithCallback(GameObject _target, string _callback)
	{
		if( null != permissionCheck )
		{
			checkListener = new PermissionCheckListener();
			resultListener = new PermissionResultListener();
			
			((PermissionResultListener)resultListener).SetCallback(_target, _callback);
			checkListener.OnExplain += OnCheckExplain;
			checkListener.OnNonExplain += OnCheckNonExplain;
			checkListener.OnAlready += OnCheckAlready;
			checkListener.OnFailed += OnCheckFailed;
			resultListener.OnResult += OnRequestResult;
			
			string strConfirmtitle = "안내";
			string strConfirmMsg = "게임진행정보를 저장하기 위해 저장권한이 필요합니다.";
			string strConfirmBtn = "확인";
			string strFailedMsg = "권한이 부족할 경우 실행 중 오류가 발생할 수 있습니다\n설정을 누르신 후 '권한' 메뉴에서\n변경하실 수 있습니다.";
			string strSettingBtn = "설정";
			string strCancelBtn = "닫기";
			
			permissionCheck.Call("Init",strConfirmtitle, strConfirmMsg, strConfirmBtn, strFailedMsg, strSettingBtn, strCancelBtn, checkListener, resultListener);
		}
		else
		{
			Debug.Log("Permission Check Init Failed.");
			
		}
	}

	public void CheckPermissions( string[] permissions )
	{
		if( null != permissionCheck )
		{
			permissionCheck.Call("CheckPermissions", permissions);
		}
	}
	
	public void CheckPermission( string permission, int requestCode )
	{
		if( null != permissionCheck )
		{
			permissionCheck.Call("CheckPermission", permission, requestCode);
		}
	}

	public string[] DeninedPermissions( string[] permissions )
	{
		if( null != permissionCheck )
		{
			// Returns the Java result converted to string[], or null when there is no Java object.
			return permissionCheck.Call<string[]>("DeninedPermissions", permissions);
		}
		
		return null;
	}

	public void RequestPermission( string permission, int requestCode )
	{
		if( null != permissionCheck )
		{
			permissionCheck.Call("RequestPermission", permission, requestCode);
		}
	}
	
	public void RequestPermissions( string[] permissions, int requestCode )
	{
		if( null != permissionCheck )
		{
			permissionCheck.Call("RequestPermissions", permissions, requestCode);
		}
	}
	
	public void ShowDialog( string permission, int requestCode, string title, string message )
	{
		if( null != permissionCheck )
		{
			// requestCode goes before permission here, the reverse of this method's own parameter
			// order.
			permissionCheck.Call("ShowDialog", requestCode, permission, title, message);
		}
		else
		{
			Debug.Log("Permission Check Init Failed.");
			
		}
	}



	//===========================================================================//	
	
	
	public void OnCheckExplain(object sender, CheckEventArgs args)
	{
		Debug.Log("Need Permission Expain (" + args.permission + ")");
		
		// OnCheckExplainAction starts as an empty lambda and the other Actions start as null, so
		// each handler tests for null before invoking.
		if( null != OnCheckExplainAction )
		{
			OnCheckExplainAction(args);
		}
	}

	public void OnCheckNonExplain(object sender, CheckEventArgs args)
	{
		Debug.Log("Not need Permission Expain (" + args.permission + ")");

		if( null != OnCheckNonExplainAction )
		{
			OnCheckNonExplainAction(args);
		}
	}

	public void OnCheckAlready(object sender, CheckEventArgs args)
	{
		Debug.Log("Permission already granted (" + args.permission + ")");

		if( null != OnCheckAlreadyAction )
		{
			OnCheckAlreadyAction(args);
		}
	}

	public void OnCheckFailed(object sender, ErrorEventArgs errArgs)
	{
		Debug.Log("Check Permission Failed (" + errArgs.permission + ") : " + errArgs.message);

		if( null != OnCheckFailedAction )
		{
			OnCheckFailedAction(errArgs);
		}
	}
	
	/// <summary>
	/// Unlike the other handlers, this one logs nothing and only forwards.
	/// </summary>
	public void OnRequestResult(object sender, ResultEventArgs args)
	{
		if( null != OnResultAction )
		{
			OnResultAction(args);
		}
	}
}
