using System;
using System.Collections.Generic;

public class LinkTable : TableBase
{
	public List<FileHeader> Entries;


	/**
	 * Constructor: capacity empty records.
	 *
	 * @param	capacity
	 */
	public LinkTable(int capacity)
	{
		this.Capacity = capacity;
		this.Entries = EmptyRecords(capacity, () => new FileHeader());
	}

	/**
	 * Destructor
	 */
	private void ReleaseEntries()
	{
		IDisposable _disposable = this.Entries as IDisposable;
		if (_disposable != null)
		{
			_disposable.Dispose();
		}
	}


	/**
	 * To load the table
	 *
	 * @param	br
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		int v2;
		// The list is cleared first so that a second Read does not append to old records.
		this.Entries.Clear();
		this.Count = 0;
		uint v6 = base.Read(br);
		v2 = 0;
		// Capacity records are read whatever the header count says; unused slots are stored in the
		// file as well.
		if (v2 < this.Capacity)
		{
			do
			{
				FileHeader entry = new FileHeader();
				// Each record's checksum share is added to the header sum.
				v6 = entry.ReadFrom(br) + v6;
				this.Entries.Add(entry);
				v2 = v2 + 1;
			}
			while (v2 < this.Capacity);
		}
		return v6;
	}


	/**
	 * To store the table
	 *
	 * @param	bw
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		uint v4 = base.Write(bw);
		List<FileHeader>.Enumerator enumerator = this.Entries.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				v4 = enumerator.Current.WriteTo(bw) + v4;
			}
			while (enumerator.MoveNext());
		}
		return v4;
	}


	/**
	 * To clear the table back to capacity empty records
	 */
	public void Clear()
	{
		this.Entries.Clear();
		this.Entries.AddRange(EmptyRecords(this.Capacity, () => new FileHeader()));
		this.Count = 0;
	}


	/**
	 * To set the record at the given index
	 *
	 * @param	recSrc
	 * @param	uiChapter
	 * @param	usSvyoCode
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot SetEntry(RemapSet recSrc, uint uiChapter, ushort usSvyoCode)
	{
		Slot vRet = new Slot();
		// The record at usSvyoCode is overwritten in place; the index must already be below
		// Capacity.
		this.Entries[(int)usSvyoCode].Length = uiChapter;
		this.Entries[(int)usSvyoCode].ContentHandle = recSrc.ContentHandle.Index;
		this.Entries[(int)usSvyoCode].TitleHandle = recSrc.TitleHandle.Index;
		// Group goes to its own field, which Relocate and ExcludeSharedHandles never touch.
		this.Entries[(int)usSvyoCode].Group = recSrc.Group;
		this.Entries[(int)usSvyoCode].FileHandle = recSrc.FileHandle.Index;
		this.Entries[(int)usSvyoCode].ArtistHandle = recSrc.ArtistHandle.Index;
		this.Entries[(int)usSvyoCode].AlbumHandle = recSrc.AlbumHandle.Index;
		this.Entries[(int)usSvyoCode].KeywordHandle = recSrc.KeywordHandle.Index;
		this.Entries[(int)usSvyoCode].GenreHandle = recSrc.GenreHandle.Index;
		this.Entries[(int)usSvyoCode].BpmHandle = recSrc.BpmHandle.Index;
		// Count is raised even if that slot was already in use, so callers should pass a free
		// index such as one from FindUnusedIndex.
		this.Count = this.Count + 1;
		vRet.Index = usSvyoCode;
		vRet.Change = 1;
		return vRet;
	}


	/**
	 * To delete the record of the table
	 *
	 * @param	recSrc
	 * @param	usSvyoCode
	 */
	public void RemoveEntry(RemapSet recSrc, ushort usSvyoCode)
	{
		// The handles must be copied out before they are cleared, otherwise the shared-handle
		// check and the later remap would see reset values.
		this.ExtractEntry(recSrc, usSvyoCode);
		// Any handle another record still uses is set to 65535 so the caller does not delete the
		// entry it points to.
		this.ExcludeSharedHandles(recSrc, usSvyoCode);
		// A record already unused (ContentHandle 65535) is not counted off again.
		if (this.Entries[(int)usSvyoCode].ContentHandle != 65535)
		{
			this.Count = this.Count - 1;
		}
		this.Entries[(int)usSvyoCode].ResetDefaults();
	}


	/**
	 * To copy the handles of a record into the remap set
	 *
	 * @param	recSrc
	 * @param	usSvyoCode
	 */
	public void ExtractEntry(RemapSet recSrc, ushort usSvyoCode)
	{
		recSrc.ContentHandle.Index = this.Entries[(int)usSvyoCode].ContentHandle;
		recSrc.TitleHandle.Index = this.Entries[(int)usSvyoCode].TitleHandle;
		recSrc.FileHandle.Index = this.Entries[(int)usSvyoCode].FileHandle;
		recSrc.ArtistHandle.Index = this.Entries[(int)usSvyoCode].ArtistHandle;
		recSrc.AlbumHandle.Index = this.Entries[(int)usSvyoCode].AlbumHandle;
		recSrc.KeywordHandle.Index = this.Entries[(int)usSvyoCode].KeywordHandle;
		recSrc.GenreHandle.Index = this.Entries[(int)usSvyoCode].GenreHandle;
		recSrc.BpmHandle.Index = this.Entries[(int)usSvyoCode].BpmHandle;
	}


	/**
	 * To return the length of the record
	 *
	 * @param	usSvyoCode
	 */
	public uint GetLength(ushort usSvyoCode)
	{
		return this.Entries[(int)usSvyoCode].Length;
	}


	/**
	 * To shift the handles of all records by the remap set
	 *
	 * @param	recSrc
	 */
	public void Relocate(RemapSet recSrc)
	{
		FileHeader entry;
		ushort v2;
		ushort v3;
		ushort v4;
		ushort v5;
		ushort v6;
		ushort v7;
		ushort v8;
		Slot lpvcA;
		Slot v10;
		Slot v11;
		Slot v12;
		Slot v13;
		Slot v14;
		Slot v15;
		Slot v16;
		List<FileHeader>.Enumerator enumerator = this.Entries.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				entry = enumerator.Current;
				v16 = recSrc.ContentHandle;
				v2 = entry.ContentHandle;
				// Only handles at or above the changed index are moved; 65535 means unset and is
				// never shifted.
				if ((v2 >= v16.Index) && (v2 != 65535))
				{
					// For example, with Index 10 and Change -1 after a removal, a handle of 12
					// becomes 11 and a handle of 9 is unchanged.
					entry.ContentHandle = (ushort)(v16.Change + v2);
				}
				v15 = recSrc.TitleHandle;
				v3 = entry.TitleHandle;
				if ((v3 >= v15.Index) && (v3 != 65535))
				{
					entry.TitleHandle = (ushort)(v15.Change + v3);
				}
				v14 = recSrc.FileHandle;
				v4 = entry.FileHandle;
				if ((v4 >= v14.Index) && (v4 != 65535))
				{
					entry.FileHandle = (ushort)(v14.Change + v4);
				}
				v13 = recSrc.ArtistHandle;
				v5 = entry.ArtistHandle;
				if ((v5 >= v13.Index) && (v5 != 65535))
				{
					entry.ArtistHandle = (ushort)(v13.Change + v5);
				}
				v12 = recSrc.AlbumHandle;
				v6 = entry.AlbumHandle;
				if ((v6 >= v12.Index) && (v6 != 65535))
				{
					entry.AlbumHandle = (ushort)(v12.Change + v6);
				}
				v11 = recSrc.KeywordHandle;
				v7 = entry.KeywordHandle;
				if ((v7 >= v11.Index) && (v7 != 65535))
				{
					entry.KeywordHandle = (ushort)(v11.Change + v7);
				}
				v10 = recSrc.GenreHandle;
				v8 = entry.GenreHandle;
				if ((v8 >= v10.Index) && (v8 != 65535))
				{
					entry.GenreHandle = (ushort)(v10.Change + v8);
				}
				lpvcA = recSrc.BpmHandle;
				ushort v9 = entry.BpmHandle;
				if ((v9 >= lpvcA.Index) && (v9 != 65535))
				{
					entry.BpmHandle = (ushort)(lpvcA.Change + v9);
				}
			}
			while (enumerator.MoveNext());
		}
	}


	/**
	 * To clamp the lengths to the upper limit
	 */
	public void ClampLengths()
	{
		uint v2;
		FileHeader entry;
		List<FileHeader>.Enumerator enumerator = this.Entries.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				entry = enumerator.Current;
				v2 = entry.Length;
				// uint.MaxValue marks an unset length and is left as is; other lengths are limited to
				// 2699925.
				if ((v2 != uint.MaxValue) && (v2 > 2699925u))
				{
					entry.Length = 2699925u;
				}
			}
			while (enumerator.MoveNext());
		}
	}


	/**
	 * To return the index of the first unused record
	 *
	 * @return	the index of the first unused record, or 65535 if there is none
	 */
	public ushort FindUnusedIndex()
	{
		ushort v2 = 0;
		List<FileHeader>.Enumerator enumerator = this.Entries.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// A ContentHandle of 65535 marks an unused record, the state these records start in.
			if (enumerator.Current.ContentHandle == 65535)
			{
				return v2;
			}
			v2 = (ushort)(v2 + 1u);
		}
		return 65535;
	}


	/**
	 * To exclude the handles that other records still use
	 *
	 * @param	recSrc
	 * @param	usSvyoCode
	 */
	private void ExcludeSharedHandles(RemapSet recSrc, ushort usSvyoCode)
	{
		FileHeader entry;
		ushort v2 = 0;
		Slot lpvcA;
		List<FileHeader>.Enumerator enumerator = this.Entries.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				entry = enumerator.Current;
				// The record being removed is skipped, so only other records can keep a handle
				// alive.
				if (v2 != usSvyoCode)
				{
					lpvcA = recSrc.ContentHandle;
					if (entry.ContentHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.TitleHandle;
					if (entry.TitleHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.FileHandle;
					if (entry.FileHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.ArtistHandle;
					if (entry.ArtistHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.AlbumHandle;
					if (entry.AlbumHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.KeywordHandle;
					if (entry.KeywordHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.GenreHandle;
					if (entry.GenreHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
					lpvcA = recSrc.BpmHandle;
					if (entry.BpmHandle == lpvcA.Index)
					{
						lpvcA.Index = 65535;
					}
				}
				v2 = (ushort)(v2 + 1u);
			}
			while (enumerator.MoveNext());
		}
	}


	/**
	 * This method is called by the public Dispose().
	 *
	 * @param	disposing
	 */
	protected override void Dispose(bool disposing)
	{
		// Releasing the list is inside try, so the base disposal still runs if that throws.
		if (disposing)
		{
			try
			{
				this.ReleaseEntries();
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		base.Dispose(false);
	}
}
