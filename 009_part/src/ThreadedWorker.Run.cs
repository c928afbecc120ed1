using System;

public partial class ThreadedWorker
{
	protected int Progress;

	/// <summary>
	/// Buffers of size entries; the subclasses use 320, matching BufferSize.
	/// </summary>
	public ThreadedWorker(int size)
	{
		AllocateBuffers(size);
	}
}
