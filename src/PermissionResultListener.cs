/*
 * Receives permission-request results from Java as an AndroidJavaProxy, which dispatches each Java
 * call to the C# method with the matching name and arguments. The two array-based onResult
 * overloads pack the request code and the denied and granted lists into ResultEventArgs and raise
 * OnResult. The int-only overload maps three fixed codes to a SendMessage on the target set by
 * SetCallback.
 */
using System;
using UnityEngine;

class PermissionResultListener : AndroidJavaProxy, IPermissionResultListener
{
	const int REQUEST_CODE_DENIED_EXPLAIN = 7;
	const int REQUEST_CODE_DENIED_FIRST = 8;
	const int REQUEST_CODE_GRANTED = 9;
	
	GameObject objTarget = null;
	string strCallback = string.Empty;
	public PermissionResultListener() : base("kr.britevan.plugina.permission.PermissionResultListener") {}
	
	public event EventHandler<ResultEventArgs> OnResult;
	
	public void SetCallback(GameObject _target, string _callback)
	{
		objTarget = _target;
		strCallback = _callback;
	}
	
	void onResult( int requestCode, string[] denined, string[] granted )
	{
		ResultEventArgs args = new ResultEventArgs();
		args.requestCode = requestCode;
		args.denined = denined;
		args.granted = granted;
		OnResult(this, args);
	}
	
	void onResult( AndroidJavaObject dataObject )
	{
		ResultEventArgs args = new ResultEventArgs();
		args.requestCode = dataObject.Get<int>("requestCode");
		AndroidJavaObject deninedObject = dataObject.Get<AndroidJavaObject>("denined");
		AndroidJavaObject grantedObject = dataObject.Get<AndroidJavaObject>("granted");
		// The Java fields hold string arrays, so their raw JNI references are converted to
		// string[].
		args.denined = AndroidJNIHelper.ConvertFromJNIArray<string[]>(deninedObject.GetRawObject());
		args.granted = AndroidJNIHelper.ConvertFromJNIArray<string[]>(grantedObject.GetRawObject());
		OnResult(this, args);
	}
	
	void onResult( int requestCode )
	{
		// Codes 7 and 9 send true and code 8 sends false; any other code does nothing, and so does
		// a null target.
		switch( requestCode )
		{
			case REQUEST_CODE_DENIED_EXPLAIN:
				LogManager.Instance.AddLogVideo( "Permission : REQUEST_CODE_DENIED_EXPLAIN" );
				if( null != objTarget )
				{
					objTarget.SendMessage(strCallback, true);
				}
				break;
			case REQUEST_CODE_DENIED_FIRST:
				LogManager.Instance.AddLogVideo( "Permission : REQUEST_CODE_DENIED_FIRST" );
				if( null != objTarget )
				{
					objTarget.SendMessage(strCallback, false);
				}
				break;
			case REQUEST_CODE_GRANTED:
				LogManager.Instance.AddLogVideo( "Permission : REQUEST_CODE_GRANTED" );
				if( null != objTarget )
				{
					objTarget.SendMessage(strCallback, true);
				}
				break;
		}
	}
}
