using System;
using System.Threading;

public partial class ThreadedWorker : DisposableBase
{
	public static float BitmapHeight;

	public static int BufferSize;

	protected Thread WorkerThread;

	protected string PendingName;

	protected bool StopRequested;

	protected float[] ScratchBuffer;

	protected float[] SecondaryBuffer;

	protected float[] SampleBuffer;

	protected byte[] DataBytes;

	protected ulong TotalCount;

	protected double Accumulator;

	protected int Position;

	/// <summary>
	/// Blocks, polling every millisecond, until the worker exits; it returns only if the worker
	/// honours StopRequested.
	/// </summary>
	public void StopWorker()
	{
		StopRequested = true;
		while (true)
		{
			// Read once into a local so a concurrent reset cannot null it between the two checks.
			Thread thread = WorkerThread;
			if (thread == null)
			{
				break;
			}
			if (!thread.IsAlive)
			{
				break;
			}
			Thread.Sleep(1);
		}
		if (WorkerThread != null)
		{
			WorkerThread = null;
		}
		// Cleared only after the thread is gone, so the next run starts unstopped.
		StopRequested = false;
		Progress = 0;
		if (PendingName != null)
		{
			PendingName = null;
		}
	}

	public bool IsWorkerRunning()
	{
		Thread thread = WorkerThread;
		if (thread == null)
		{
			return false;
		}
		return thread.IsAlive;
	}

	public void WaitForWorker()
	{
		while (true)
		{
			Thread thread = WorkerThread;
			if (thread == null)
			{
				break;
			}
			if (!thread.IsAlive)
			{
				break;
			}
			Thread.Sleep(1);
		}
	}

	public byte[] GetDataBytes()
	{
		return DataBytes;
	}

	/// <summary>
	/// Resets all state; both arrays get length size, e.g. 320 entries for the subclasses.
	/// </summary>
	protected void AllocateBuffers(int size)
	{
		WorkerThread = null;
		PendingName = null;
		Progress = 0;
		StopRequested = false;
		ScratchBuffer = new float[2];
		SecondaryBuffer = new float[2];
		SampleBuffer = null;
		DataBytes = null;
		TotalCount = 0uL;
		Accumulator = 0.0;
		Position = 0;
		ErrorMessage = null;
		SampleBuffer = new float[size];
		DataBytes = new byte[size];
		for (int index = 0; index < size; index++)
		{
			SampleBuffer[index] = 0f;
			DataBytes[index] = 0;
		}
	}

	protected void ClearBuffers()
	{
		// Stop first so no running worker touches buffers being dropped.
		StopWorker();
		ErrorMessage = null;
		Position = 0;
		Accumulator = 0.0;
		TotalCount = 0uL;
		if (DataBytes != null)
		{
			DataBytes = null;
		}
		if (SampleBuffer != null)
		{
			SampleBuffer = null;
		}
		if (ScratchBuffer != null)
		{
			ScratchBuffer = null;
		}
		if (SecondaryBuffer != null)
		{
			SecondaryBuffer = null;
		}
	}

	protected virtual int ComputeValue()
	{
		return 0;
	}

	protected override void DisposeCore(bool disposing)
	{
		if (disposing)
		{
			try
			{
				ClearBuffers();
				return;
			}
			finally
			{
				base.DisposeCore(true);
			}
		}
		base.DisposeCore(false);
	}

	static ThreadedWorker()
	{
		BufferSize = 320;
		// Strip height in pixels; data bytes above 14 draw bars clipped at the top.
		BitmapHeight = 14f;
	}
}
