public class TimedWorker : ThreadedWorker
{
	protected bool IsEnabled;

	protected uint Timeout;

	protected long Budget;

	/// <summary>
	/// Stores the settings as given; buffers take BufferSize (320) entries.
	/// </summary>
	public TimedWorker(bool enabled, uint timeout, long budget)
		: base(BufferSize)
	{
		IsEnabled = enabled;
		Timeout = timeout;
		Budget = budget;
	}

	/// <summary>
	/// When enabled, a run ends once it has taken more than Timeout milliseconds or read more than
	/// Budget sample frames.
	/// </summary>
	protected override bool IsOverLimit(long milliseconds, long frames)
	{
		return IsEnabled && (milliseconds > Timeout || frames > Budget);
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
