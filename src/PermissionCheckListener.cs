/*
 * Receives the Java permission checker's callbacks through an AndroidJavaProxy and turns each one
 * into a C# event carrying the permission name, plus a message for failures. The base constructor
 * names the Java interface that the proxy implements, and the lowercase private methods are found
 * by name when Java calls them.
 */
using System;
using UnityEngine;

/// <summary>
/// Java calls onExplain, onNonExplain, onAlready and onFailed by name, and each raises its event.
/// </summary>
class PermissionCheckListener : AndroidJavaProxy, IPermissionCheckListener
{
	public PermissionCheckListener() : base("kr.britevan.plugina.permission.PermissionCheckListener") {}
	
	public event EventHandler<CheckEventArgs> OnExplain;
	public event EventHandler<CheckEventArgs> OnNonExplain;
	public event EventHandler<CheckEventArgs> OnAlready;
	public event EventHandler<ErrorEventArgs> OnFailed;
	
	void onExplain( string permission )
	{
		Raise( OnExplain, permission );
	}
	
	void onNonExplain( string permission )
	{
		Raise( OnNonExplain, permission );
	}
	
	void onAlready( string permission )
	{
		Raise( OnAlready, permission );
	}
	
	void onFailed( string permission, string message )
	{
		ErrorEventArgs args = new ErrorEventArgs();
		args.permission = permission;
		args.message = message;
		OnFailed(this, args);
	}
	
	/// <summary>
	/// Wraps the name in CheckEventArgs and raises the given event with this listener as sender.
	/// </summary>
	void Raise( EventHandler<CheckEventArgs> handler, string permission )
	{
		CheckEventArgs args = new CheckEventArgs();
		args.permission = permission;
		handler(this, args);
	}
}
