using System;
using System.Collections.Generic;

public class StringTable : TableBase
{
	public List<TaggedRecord> Entries;

	public int NameLength;


	/**
	 * Constructor: capacity empty records of the given width.
	 *
	 * @param	capacity
	 * @param	width
	 */
	public StringTable(int capacity, int width)
	{
		this.Capacity = capacity;
		this.NameLength = width;
		this.Entries = EmptyRecords(capacity, () => new TaggedRecord(width));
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
	 *
	 * @return	Sum of the read values
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		int v2;
		this.Entries.Clear();
		this.Count = 0;
		uint v6 = base.Read(br);
		v2 = 0;
		if (v2 < this.Capacity)
		{
			do
			{
				TaggedRecord instance = new TaggedRecord(this.NameLength);
				v6 = instance.ReadFrom(br) + v6;
				this.Entries.Add(instance);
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
	 *
	 * @return	Sum of the written values
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		uint v4 = base.Write(bw);
		List<TaggedRecord>.Enumerator enumerator = this.Entries.GetEnumerator();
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
		this.Entries.AddRange(EmptyRecords(this.Capacity, () => new TaggedRecord(this.NameLength)));
		this.Count = 0;
	}


	/**
	 * To add a record to the end of this table unless it is already there.
	 *
	 * @param	name
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot GetOrAdd(ByteString name)
	{
		Slot slot = new Slot();
		if (!name.IsEmpty())
		{
			// The name is copied into a block of NameLength, so a longer name is matched and
			// stored at that width.
			ByteString instance = new ByteString((uint)this.NameLength);
			int iVar;
			instance.AssignFrom(name);
			// An existing match is returned with a change of 0, so no duplicate names are stored.
			ushort v7 = this.Find(instance);
			slot.Index = v7;
			if (v7 == 65535)
			{
				iVar = this.Count;
				// When the table is full, the index stays 65535 and nothing is added.
				if (iVar < this.Capacity)
				{
					ushort v6 = (ushort)iVar;
					slot.Index = v6;
					this.Entries[(int)v6].PrimaryBlock.AssignFrom(instance);
					this.Entries[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(instance, this.NameLength));
					this.Count = this.Count + 1;
					this.InsertionSort();
					// Sorting moves the entry, so it is found again by name.
					slot.Index = this.Find(instance);
					slot.Change = 1;
				}
			}
		}
		return slot;
	}


	/**
	 * To add a record to the end of this table.
	 *
	 * @param	name
	 * @param	contentId
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, ushort contentId)
	{
		Slot slot = new Slot();
		if (!name.IsEmpty())
		{
			ByteString instance = new ByteString((uint)this.NameLength);
			ushort v6;
			instance.AssignFrom(name);
			ushort v7 = this.Find(instance);
			slot.Index = v7;
			// As in GetOrAdd, when the table is full the index stays 65535 and nothing is added.
			if ((v7 == 65535) && (this.Count < this.Capacity))
			{
				v6 = (ushort)this.Count;
				slot.Index = v6;
				this.Entries[(int)v6].PrimaryBlock.AssignFrom(instance);
				this.Entries[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(instance, this.NameLength));
				this.Count = this.Count + 1;
				slot.Change = 1;
				// The value is set after the count, on the unsorted slot, so the returned index is
				// still valid.
				this.Entries[(int)slot.Index].ContentId = contentId;
			}
		}
		return slot;
	}


	/**
	 * To delete the record of the table
	 *
	 * @param	usIndex
	 */
	public Slot Remove(ushort usIndex)
	{
		Slot slot = new Slot();
		if ((usIndex != 65535) && (!this.Entries[(int)usIndex].PrimaryBlock.IsEmpty()))
		{
			// Only the two strings are cleared; Value keeps its old content until it is reused.
			this.Entries[(int)usIndex].PrimaryBlock.AssignText("");
			this.Entries[(int)usIndex].SortKey.AssignText("");
			this.Count = this.Count - 1;
			this.InsertionSort();
			slot.Index = usIndex;
			slot.Change = -1;
		}
		return slot;
	}


	/**
	 * To return the string of the record
	 *
	 * @param	usIndex
	 *
	 * @return	An element of the array
	 */
	public ByteString GetKey(ushort usIndex)
	{
		if (usIndex == 65535)
		{
			return new ByteString((uint)this.NameLength);
		}
		return this.Entries[(int)usIndex].PrimaryBlock;
	}


	/**
	 * To return the content id of the record
	 *
	 * @param	usIndex
	 *
	 * @return	the content id
	 */
	public ushort GetContentId(ushort usIndex)
	{
		// Value is cast to ushort as stored.
		return (ushort)this.Entries[(int)usIndex].ContentId;
	}


	/**
	 * To normalize table
	 */
	public void Sort()
	{
		this.Entries.Sort();
	}


	/**
	 * To search the list of the string. Exact matches.
	 *
	 * @param	name
	 *
	 * @return	Exact matches index
	 */
	public ushort Find(ByteString name)
	{
		ushort v2 = 0;
		List<TaggedRecord>.Enumerator enumerator = this.Entries.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// Find compares the full primary key exactly, not the article-free sort key.
			if (enumerator.Current.PrimaryBlock.CompareWithValue(name) == 0)
			{
				return v2;
			}
			v2 = (ushort)(v2 + 1u);
		}
		return 65535;
	}


	/**
	 * This function does insertion sort.
	 */
	private void InsertionSort()
	{
		int i;
		int v3;
		int v4;
		TaggedRecord instance;
		string strText;
		try
		{
			i = 1;
			while (i < this.Capacity)
			{
				instance = this.Entries[i];
				v3 = i;
				if (instance.PrimaryBlock.IsEmpty())
				{
					this.Entries[i] = instance;
				}
				else
				{
					while (v3 >= 1)
					{
						v4 = v3 - 1;
						if (!this.Entries[v4].PrimaryBlock.IsEmpty() && (this.Entries[v4].SortKey.CompareWithValue(instance.SortKey) <= 0))
						{
							break;
						}
						else
						{
							this.Entries[v3] = this.Entries[v4];
							v3 = v4;
						}
					}
					this.Entries[v3] = instance;
				}
				i = i + 1;
			}
		}
		catch (System.Exception _exception)
		{
			strText = "A fatal error occurred.\n";
			strText += _exception.Message;
			System.Windows.Forms.MessageBox.Show(strText, "StrTable::Sort Error");
		}
	}


	/**
	 * This method is called by the public Dispose().
	 *
	 * @param	disposing
	 */
	protected override void Dispose(bool disposing)
	{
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
