/*
 * Reads the installed applications through the package manager of the current Unity activity and
 * keeps their package names in a shared static list for later lookups. GetInstance creates the
 * singleton and that list, so it must run before GetPackageList2, CheckInstalled or
 * PrintPackageList. GetPackageList only logs application labels, while GetPackageList2 fills the
 * list that CheckInstalled searches.
 */
using UnityEngine;
using System.Collections;
using System;

public class PackageFinder
{
	static PackageFinder instance = null;
	/// <summary>
	/// An untyped list of strings; GetPackageList2 appends without clearing, so calling it twice
	/// adds each name again.
	/// </summary>
	static ArrayList listPackageNames;
	
	public PackageFinder(){}

	public static PackageFinder GetInstance()
	{
		if( instance == null )
		{
			instance = new PackageFinder();
			listPackageNames = new ArrayList();
		}
		
		return instance;
	}
	
	public void GetPackageList()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass pkgClass = new AndroidJavaClass("android.content.pm.PackageManager");
		int pkgKey = pkgClass.GetStatic<int>("GET_META_DATA");
		AndroidJavaObject pkgMgr = activity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject appList = pkgMgr.Call<AndroidJavaObject>("getInstalledApplications", pkgKey);
		
		int len = appList.Call<int>("size");
		AndroidJavaObject[] appIntents = new AndroidJavaObject[len];
		string[] appNames = new string[len];
		int j = 0;
		int k = 0;
		// j walks every entry while k counts only the entries that did not throw, so after a skip
		// appNames has fewer filled slots than len.
		while (j < len)
		{
			AndroidJavaObject appObject = appList.Call<AndroidJavaObject>("get", j);
			try
			{
				appIntents[k] = pkgMgr.Call<AndroidJavaObject>("getLaunchIntentForPackage", appObject.Get<AndroidJavaObject>("processName"));
				appNames[k] = pkgMgr.Call<string>("getApplicationLabel", appObject);
				Debug.Log("(" + j + ") " +k + " " + appNames[k]);
				LogManager.Instance.AddLog( appNames[k] );
				k++;
				j++;
			}
			catch
			{ 
				// Any exception from the JNI calls for one entry skips that entry; advancing j
				// here keeps the loop from retrying the same entry forever.
				Debug.Log("skipped " + j);
				j++;
			}
		}
	}
	
	public void GetPackageList2()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass pkgClass = new AndroidJavaClass("android.content.pm.PackageManager");
		int pkgKey = pkgClass.GetStatic<int>("GET_META_DATA");
		AndroidJavaObject pkgMgr = activity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject appList = pkgMgr.Call<AndroidJavaObject>("getInstalledApplications", pkgKey);
		
		int len = appList.Call<int>("size");
		string[] appNames = new string[len];
		int j = 0;
		int k = 0;
		while (j < len)
		{
			AndroidJavaObject appObject = appList.Call<AndroidJavaObject>("get", j);
			try
			{
				appNames[k] = appObject.Get<string>("packageName");
				listPackageNames.Add( appNames[k] );
				LogManager.Instance.AddLog( appNames[k] );
				k++;
				j++;
			}
			catch
			{ 
				Debug.Log("skipped " + j);
				j++;
			}
		}
	}
	
	public bool CheckInstalled( string _packageName )
	{
		// A linear scan with ordinal Equals; _packageName must not be null, since Equals is called
		// on it.
		foreach( string packageName in listPackageNames )
		{
			if( _packageName.Equals(packageName) )
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void PrintPackageList()
	{
		foreach( string packageName in listPackageNames )
		{
			Debug.Log( "Installed : " + packageName );
		}
	}
}
