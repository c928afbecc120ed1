/*
 * A list of play lists with lookup by Id. FindById returns the first match, or null when the list
 * is empty, the Id is 65535, or nothing matches.
 */
using System;
using System.Collections.Generic;

public class PlayListCollection : List<PlayList>, IDisposable
{
	public PlayList FindById(ushort id)
	{
		if (this.Count > 0 && id != 65535)
		{
			foreach (PlayList current in this)
			{
				if (current.Id == id)
				{
					return current;
				}
			}
		}
		return null;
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
