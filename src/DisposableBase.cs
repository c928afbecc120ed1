/*
 * Dispose runs the virtual DisposeCore(true) so subclasses chain their cleanup; ErrorMessage holds
 * the last failure text.
 */
using System;

public class DisposableBase : IDisposable
{
	protected string ErrorMessage = null;

	public DisposableBase()
	{
	}

	public string GetErrorMessage()
	{
		return ErrorMessage;
	}

	protected virtual void DisposeCore(bool disposing)
	{
	}

	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}
}
