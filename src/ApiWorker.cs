using System.Runtime.InteropServices;

public class ApiWorker : ThreadedWorker
{
	/// <summary>
	/// Same 320-entry buffers as TimedWorker, with no state of its own.
	/// </summary>
	public ApiWorker()
		: base(320)
	{
	}

	protected override void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				return;
			}
			finally
			{
				base.DisposeCore(true);
			}
		}
		base.DisposeCore(false);
	}
}
