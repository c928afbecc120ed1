public class ApiWorker : ThreadedWorker
{
	/// <summary>
	/// Same BufferSize-entry buffers as TimedWorker, with no state of its own.
	/// </summary>
	public ApiWorker()
		: base(BufferSize)
	{
	}

	protected override void DisposeCore(bool disposing)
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
