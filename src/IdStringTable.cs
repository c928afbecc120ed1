using System;
using System.Collections.Generic;

public class IdStringTable : TableBase
{
	public List<SizedRecord> Strings;

	public int KeyLength;

	/**
	 * Constructor: capacity empty records of the given width.
	 *
	 * @param	capacity
	 * @param	width
	 */
	public IdStringTable(int capacity, int width)
	{
		this.Capacity = capacity;
		this.KeyLength = width;
		this.Strings = EmptyRecords(capacity, () => new SizedRecord(width));
	}

	/**
	 * Destructor
	 */
	private void ReleaseEntries()
	{
		System.IDisposable _disposable = this.Strings as System.IDisposable;
		if (_disposable != null)
		{
			_disposable.Dispose();
		}
	}


	/**
	 * To load ID_STR file
	 *
	 * @param	br
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		int v2;
		this.Strings.Clear();
		this.Count = 0;
		uint v6 = base.Read(br);
		v2 = 0;
		if (v2 < this.Capacity)
		{
			do
			{
				// Each record is built with KeyLength, so KeyLength must be set before Read.
				SizedRecord instance = new SizedRecord(this.KeyLength);
				v6 = instance.ReadFrom(br) + v6;
				this.Strings.Add(instance);
				v2 = v2 + 1;
			}
			while (v2 < this.Capacity);
		}
		return v6;
	}


	/**
	 * To store ID_STR file
	 *
	 * @param	bw
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		uint v4 = base.Write(bw);
		List<SizedRecord>.Enumerator enumerator = this.Strings.GetEnumerator();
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
		this.Strings.Clear();
		this.Strings.AddRange(EmptyRecords(this.Capacity, () => new SizedRecord(this.KeyLength)));
		this.Count = 0;
	}


	/**
	 * To add a record to the end of this table (name and value)
	 *
	 * @param	name
	 * @param	key
	 * @param	contentId
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, ByteString key, short contentId)
	{
		Slot slot = new Slot();
		// Nothing is added when key is empty, and the returned slot then keeps 65535
		// and a change of 0.
		if (!key.IsEmpty())
		{
			// The new record goes into the first slot after the used ones, so Count must be below
			// Capacity.
			slot.Index = (ushort)this.Count;
			this.Strings[(int)slot.Index].PrimaryBlock.AssignFrom(name);
			this.Strings[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(name, this.KeyLength));
			this.Strings[(int)slot.Index].ContentId = contentId;
			this.Strings[(int)slot.Index].TrailerBlock.AssignFrom(key);
			this.Count = this.Count + 1;
			// Sorting moves the record, so its final position is looked up again by its id.
			this.InsertionSort();
			// If contentId is duplicated, FindById returns the first match, which may not be the record
			// just added.
			slot.Index = this.FindById((int)contentId);
			slot.Change = 1;
		}
		return slot;
	}


	/**
	 * To add a record to the end of this table (name is a normal string)
	 *
	 * @param	name
	 * @param	contentId
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, short contentId)
	{
		Slot slot = new Slot();
		if (!name.IsEmpty())
		{
			slot.Index = (ushort)this.Count;
			this.Strings[(int)slot.Index].PrimaryBlock.AssignFrom(name);
			this.Strings[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(name, this.KeyLength));
			this.Strings[(int)slot.Index].ContentId = contentId;
			this.Count = this.Count + 1;
			this.InsertionSort();
			slot.Index = this.FindById((int)contentId);
			slot.Change = 1;
		}
		return slot;
	}


	/**
	 * To add a record to the end of this table (name and value) without sorting.
	 *
	 * @param	name
	 * @param	key
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, ByteString key, ushort contentId)
	{
		// The unsorted overloads differ only in taking contentId as ushort; a short argument picks the
		// sorting overload instead.
		Slot slot = new Slot();
		if (!key.IsEmpty())
		{
			// No sort is done here, so the caller must sort once after a bulk load.
			slot.Index = (ushort)this.Count;
			this.Strings[(int)slot.Index].PrimaryBlock.AssignFrom(name);
			this.Strings[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(name, this.KeyLength));
			this.Strings[(int)slot.Index].TrailerBlock.AssignFrom(key);
			this.Count = this.Count + 1;
			slot.Change = 1;
			this.Strings[(int)slot.Index].ContentId = contentId;
		}
		return slot;
	}


	/**
	 * To add a record to the end of this table (name is a normal string) without sorting.
	 *
	 * @param	name
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, ushort contentId)
	{
		Slot slot = new Slot();
		if (!name.IsEmpty())
		{
			slot.Index = (ushort)this.Count;
			this.Strings[(int)slot.Index].PrimaryBlock.AssignFrom(name);
			this.Strings[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(name, this.KeyLength));
			this.Count = this.Count + 1;
			slot.Change = 1;
			this.Strings[(int)slot.Index].ContentId = contentId;
		}
		return slot;
	}


	/**
	 * To delete the record of the table
	 *
	 * @param	usIndex
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Remove(ushort usIndex)
	{
		Slot slot = new Slot();
		// Removing an empty record or 65535 is a no-op that returns the default slot.
		if ((usIndex != 65535) && (!this.Strings[(int)usIndex].PrimaryBlock.IsEmpty()))
		{
			// The id is set to -1 so FindById no longer matches the cleared record.
			this.Strings[(int)usIndex].ContentId = -1;
			this.Strings[(int)usIndex].PrimaryBlock.AssignText("");
			this.Strings[(int)usIndex].SortKey.AssignText("");
			this.Strings[(int)usIndex].TrailerBlock.AssignText("");
			this.Count = this.Count - 1;
			// After sorting, empty records end up after the used ones, so the next Add can write
			// at index Count.
			this.InsertionSort();
			slot.Index = usIndex;
			slot.Change = -1;
		}
		return slot;
	}


	/**
	 * To return the name string
	 *
	 * @param	usIndex
	 *
	 * @return	The name of an array value
	 */
	public ByteString GetKey(ushort usIndex)
	{
		if (usIndex == 65535)
		{
			// A blank key of the table's width is returned for the 65535 marker instead of
			// indexing the list.
			return new ByteString((uint)this.KeyLength);
		}
		return this.Strings[(int)usIndex].PrimaryBlock;
	}


	/**
	 * To return the value string
	 *
	 * @param	usIndex
	 *
	 * @return	An element of the array
	 */
	public ByteString GetValue(ushort usIndex)
	{
		if (usIndex == 65535)
		{
			return new ByteString((uint)this.KeyLength);
		}
		return this.Strings[(int)usIndex].TrailerBlock;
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
		// The stored short is cast to ushort, so an id of -1 reads as 65535.
		return (ushort)this.Strings[(int)usIndex].ContentId;
	}


	/**
	 * To normalize table
	 */
	public void Sort()
	{
		this.Strings.Sort();
	}


	/**
	 * This function does insertion sort.
	 */
	private void InsertionSort()
	{
		int i;
		int v3;
		int v4;
		SizedRecord instance;
		string strText;
		try
		{
			i = 1;
			// The whole capacity is scanned, not just Count, because cleared records can sit
			// between used ones.
			while (i < this.Capacity)
			{
				instance = this.Strings[i];
				v3 = i;
				// An empty record is not moved here; it is only moved right when a used record
				// passes it.
				if (instance.PrimaryBlock.IsEmpty())
				{
					this.Strings[i] = instance;
				}
				else
				{
					while (v3 >= 1)
					{
						v4 = v3 - 1;
						// The scan stops at the first used record whose sort key is not greater,
						// which keeps equal keys in insertion order.
						if (!this.Strings[v4].PrimaryBlock.IsEmpty() && (this.Strings[v4].SortKey.CompareWithValue(instance.SortKey) <= 0))
						{
							break;
						}
						else
						{
							this.Strings[v3] = this.Strings[v4];
							v3 = v4;
						}
					}
					this.Strings[v3] = instance;
				}
				i = i + 1;
			}
		}
		catch (System.Exception _exception)
		{
			strText = "A fatal error occurred.\n";
			strText += _exception.Message;
			System.Windows.Forms.MessageBox.Show(strText, "IDStrTable::Sort Error");
		}
	}


	/**
	 * To return index of the specified sId
	 *
	 * @param	iId
	 *
	 * @return	Index of the specified sId
	 */
	private ushort FindById(int iId)
	{
		int v2 = 0;
		List<SizedRecord>.Enumerator enumerator = this.Strings.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.ContentId == iId)
			{
				return (ushort)v2;
			}
			v2 = v2 + 1;
		}
		return 65535;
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
