/*
 * Holds one play list's title and entries text; an Id of 65535 means it is not yet stored, so
 * AddPlayList picks a slot.
 */
using System;

public class PlayList : IDisposable
{
	/* Instance Variables */
	public ushort Id;
	public ByteString Title;
	public ByteString Entries;

	public PlayList()
	{
		this.Id = 65535;
		this.Title = new ByteString();
		this.Entries = new ByteString();
	}

	protected virtual void DisposeCore(bool disposing)
	{
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}
}
