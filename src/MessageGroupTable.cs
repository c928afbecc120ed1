using System;
using System.Collections.Generic;

public class MessageGroupTable : TableBase
{
	public List<NamedRecord> Groups;


	/**
	 * Constructor: capacity empty records.
	 *
	 * @param	capacity
	 */
	public MessageGroupTable(int capacity)
	{
		this.Capacity = capacity;
		this.Groups = EmptyRecords(capacity, () => new NamedRecord());
	}

	/**
	 * Destructor
	 */
	private void ReleaseEntries()
	{
		IDisposable _disposable = this.Groups as IDisposable;
		if (_disposable != null)
		{
			_disposable.Dispose();
		}
	}


	/**
	 * To load MG file
	 *
	 * @param	br
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		int v2;
		this.Groups.Clear();
		this.Count = 0;
		uint v6 = base.Read(br);
		v2 = 0;
		if (v2 < this.Capacity)
		{
			do
			{
				NamedRecord instance = new NamedRecord();
				v6 = instance.ReadFrom(br) + v6;
				this.Groups.Add(instance);
				v2 = v2 + 1;
			}
			while (v2 < this.Capacity);
		}
		return v6;
	}


	/**
	 * To store MG file
	 *
	 * @param	bw
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		uint v4 = base.Write(bw);
		List<NamedRecord>.Enumerator enumerator = this.Groups.GetEnumerator();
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
		this.Groups.Clear();
		this.Groups.AddRange(EmptyRecords(this.Capacity, () => new NamedRecord()));
		this.Count = 0;
	}


	/**
	 * To add a record to the end of this table
	 *
	 * @param	name
	 * @param	code
	 *
	 * @return		the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, short code)
	{
		Slot slot = new Slot();
		if (!name.IsEmpty())
		{
			// Group names always use a 50-byte block, matching the key width in SortRecord.
			ByteString instance = new ByteString(50u);
			int iVar;
			instance.AssignFrom(name);
			ushort v7 = this.Find(instance);
			slot.Index = v7;
			// An existing name returns its index with a change of 0.
			if (v7 == 65535)
			{
				iVar = this.Count;
				// Adding to a full table returns 65535.
				if (iVar < this.Capacity)
				{
					ushort v6 = (ushort)iVar;
					slot.Index = v6;
					this.Groups[(int)v6].NameBlock.AssignFrom(instance);
					this.Groups[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(instance, 50));
					this.Groups[(int)slot.Index].Code = code;
					this.Count = this.Count + 1;
					this.InsertionSort();
					slot.Index = this.Find(instance);
					slot.Change = 1;
				}
			}
		}
		return slot;
	}


	/**
	 * To add a record to the end of this table without sorting,
	 * or to set the content id of an existing record.
	 *
	 * @param	name
	 * @param	code
	 * @param	contentId
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, short code, ushort contentId)
	{
		Slot slot = new Slot();
		if (!name.IsEmpty())
		{
			ByteString instance = new ByteString(50u);
			ushort v7;
			instance.AssignFrom(name);
			v7 = this.Find(instance);
			slot.Index = v7;
			if (v7 == 65535)
			{
				// Adding to a full table returns 65535, as the sorting overload does.
				if (this.Count >= this.Capacity)
				{
					return slot;
				}
				ushort v6 = (ushort)this.Count;
				slot.Index = v6;
				this.Groups[(int)v6].NameBlock.AssignFrom(instance);
				this.Groups[(int)slot.Index].SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(instance, 50));
				this.Groups[(int)slot.Index].Code = code;
				this.Count = this.Count + 1;
				slot.Change = 1;
				this.Groups[(int)slot.Index].ContentId = contentId;
			}
			else
			{
				// For an existing name only the content id is updated, and the change stays 0.
				this.Groups[(int)v7].ContentId = contentId;
			}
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
		// A record with Code 0 is treated as already removed, so removing it again changes
		// nothing.
		if ((usIndex != 65535) && (this.Groups[(int)usIndex].Code != 0) && (!this.Groups[(int)usIndex].NameBlock.IsEmpty()))
		{
			this.Groups[(int)usIndex].NameBlock.AssignText("");
			this.Groups[(int)usIndex].SortKey.AssignText("");
			// Code is zeroed so the Remove check above rejects this slot until it is reused.
			this.Groups[(int)usIndex].Code = 0;
			this.Count = this.Count - 1;
			this.InsertionSort();
			slot.Index = usIndex;
			slot.Change = -1;
		}
		return slot;
	}


	/**
	 * To return the name of the record
	 *
	 * @param	usIndex
	 *
	 * @return	An element of the array
	 */
	public ByteString GetKey(ushort usIndex)
	{
		if (usIndex == 65535)
		{
			return new ByteString(50u);
		}
		return this.Groups[(int)usIndex].NameBlock;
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
		return this.Groups[(int)usIndex].ContentId;
	}


	/**
	 * To normalize table
	 */
	public void Sort()
	{
		this.Groups.Sort();
	}


	/**
	 * This function does insertion sort.
	 */
	private void InsertionSort()
	{
		int i;
		int v3;
		int v4;
		string strText;
		try
		{
			i = 1;
			while (i < this.Capacity)
			{
				NamedRecord instance = this.Groups[i];
				v3 = i;
				while (v3 >= 1)
				{
					v4 = v3 - 1;
					// A record whose name is empty is never moved; others move past
					// larger keys and past such records.
					if((this.Groups[v4].SortKey.CompareWithValue(instance.SortKey) <= 0) && !this.Groups[v4].NameBlock.IsEmpty() || instance.NameBlock.IsEmpty())
					{
						break;
					}
					else
					{
						this.Groups[v3] = this.Groups[v4];
						v3 = v4;
					}
				}
				this.Groups[v3] = instance;
				i = i + 1;
			}
		}
		catch (System.Exception _exception)
		{
			strText = "A fatal error occurred.\n";
			strText += _exception.Message;
			System.Windows.Forms.MessageBox.Show(strText, "MGTable::Sort Error");
		}
	}


	/**
	 * To search the record with the specified name
	 *
	 * @param	name
	 *
	 * @return	Index of the record, or 65535 if there is none
	 */
	private ushort Find(ByteString name)
	{
		ushort iVar = 0;
		List<NamedRecord>.Enumerator enumerator = this.Groups.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// Names are matched through CompareWith(name, true), the same comparison SortRecord uses as a
			// tie-breaker.
			if (enumerator.Current.NameBlock.CompareWith(name, true) == 0)
			{
				return iVar;
			}
			iVar = (ushort)(iVar + 1u);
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
