/*
 * Event payloads for permission checks: the permission name, a failure message, and a request's
 * result lists.
 */
using System;

public class CheckEventArgs : EventArgs
{
	public string permission;
}

public class ErrorEventArgs : EventArgs
{
	public string permission;
	public string message;
}

public class ResultEventArgs : EventArgs
{
	public int requestCode;
	public string[] denined;
	public string[] granted;
}
