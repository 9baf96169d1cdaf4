using System;

/// <summary>
/// The events of the Java permission check, as PermissionManager subscribes to them.
/// </summary>
public interface IPermissionCheckListener
{
	event EventHandler<CheckEventArgs> OnExplain;
	event EventHandler<CheckEventArgs> OnNonExplain;
	event EventHandler<CheckEventArgs> OnAlready;
	event EventHandler<ErrorEventArgs> OnFailed;
}

public interface IPermissionResultListener
{
	event EventHandler<ResultEventArgs> OnResult;
}
