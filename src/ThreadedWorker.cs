/*
 * Holds the shared state of a background worker: a thread, a file path, a stop flag, and float and
 * byte buffers whose byte array GetDataBytes exposes. AllocateBuffers resets every field and sizes
 * the buffers, ClearBuffers stops the worker and drops them, and disposal runs ClearBuffers.
 * StopWorker only sets StopRequested, then polls each millisecond until the thread is gone or
 * finished before resetting the flag, Progress and the path.
 */
using System;
using System.Threading;

public partial class ThreadedWorker : DisposableBase
{
	public static float BitmapHeight;

	public static int BufferSize;

	protected Thread WorkerThread;

	protected string FilePath;

	protected bool StopRequested;

	protected float[] ColumnRange;

	protected float[] SecondaryBuffer;

	protected float[] ColumnLevels;

	protected byte[] DataBytes;

	protected ulong TotalFrames;

	protected double Accumulator;

	protected int Position;

	public void StopWorker()
	{
		StopRequested = true;
		while (true)
		{
			// The field is read once into a local so the null check and IsAlive test see the same
			// thread even if the field changes meanwhile.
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
		// The flag is cleared only after the thread has ended, so the next run does not start
		// already stopped.
		StopRequested = false;
		Progress = 0;
		if (FilePath != null)
		{
			FilePath = null;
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

	protected void AllocateBuffers(int size)
	{
		WorkerThread = null;
		FilePath = null;
		Progress = 0;
		StopRequested = false;
		ColumnRange = new float[2];
		SecondaryBuffer = new float[2];
		ColumnLevels = null;
		DataBytes = null;
		TotalFrames = 0uL;
		Accumulator = 0.0;
		Position = 0;
		ErrorMessage = null;
		// With the default BufferSize of 320, DataBytes holds 320 bytes, which RenderWaveform
		// turns into a 320-pixel-wide bitmap.
		ColumnLevels = new float[size];
		DataBytes = new byte[size];
		for (int index = 0; index < size; index++)
		{
			ColumnLevels[index] = 0f;
			DataBytes[index] = 0;
		}
	}

	protected void ClearBuffers()
	{
		StopWorker();
		ErrorMessage = null;
		Position = 0;
		Accumulator = 0.0;
		TotalFrames = 0uL;
		if (DataBytes != null)
		{
			DataBytes = null;
		}
		if (ColumnLevels != null)
		{
			ColumnLevels = null;
		}
		if (ColumnRange != null)
		{
			ColumnRange = null;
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
		// These statics are shared by every instance: buffer length 320 and bitmap height 14
		// pixels.
		BufferSize = 320;
		BitmapHeight = 14f;
	}
}
