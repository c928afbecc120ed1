using System;
using System.Collections.Generic;

public class ShortIndexTable : TableBase
{
	public List<SmallRecord> Indexes;


	/**
	 * Constructor: capacity empty records.
	 *
	 * @param	capacity
	 */
	public ShortIndexTable(int capacity)
	{
		this.Capacity = capacity;
		this.Indexes = EmptyRecords(capacity, () => new SmallRecord());
	}

	/**
	 * Destructor
	 */
	private void ReleaseEntries()
	{
		IDisposable _disposable = this.Indexes as IDisposable;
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
		this.Indexes.Clear();
		this.Count = 0;
		uint v6 = base.Read(br);
		v2 = 0;
		if (v2 < this.Capacity)
		{
			do
			{
				SmallRecord v = new SmallRecord();
				v6 = v.ReadFrom(br) + v6;
				this.Indexes.Add(v);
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
		List<SmallRecord>.Enumerator enumerator = this.Indexes.GetEnumerator();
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
		this.Indexes.Clear();
		this.Indexes.AddRange(EmptyRecords(this.Capacity, () => new SmallRecord()));
		this.Count = 0;
	}


	/**
	 * To add a record to the end of this table
	 *
	 * @param	value
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(short value)
	{
		Slot slot = new Slot();
		ushort v4;
		ushort v5;
		// -1 marks an empty record, so it is never stored as a value.
		if (value == -1)
		{
			return slot;
		}
		v5 = this.FindByValue((int)value);
		slot.Index = v5;
		// Existing values return their index with a change of 0, so each value appears only once.
		if (v5 == 65535)
		{
			v4 = (ushort)this.Count;
			this.Indexes[(int)v4].Value = value;
			this.Count = this.Count + 1;
			// List.Sort reorders the records by SmallRecord's comparison, so the position is found
			// again.
			this.Indexes.Sort();
			slot.Index = this.FindByValue((int)value);
			slot.Change = 1;
		}
		return slot;
	}


	/**
	 * To add a record to the end of this table
	 *
	 * @param	value
	 * @param	contentId
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(short value, ushort contentId)
	{
		Slot slot = new Slot();
		ushort v5;
		ushort usIndex;
		if (value == -1)
		{
			return slot;
		}
		v5 = this.FindByValue((int)value);
		slot.Index = v5;
		// This overload does not sort and does not check Capacity; the caller must sort later.
		if (v5 == 65535)
		{
			usIndex = (ushort)this.Count;
			slot.Index = usIndex;
			this.Indexes[(int)usIndex].Value = value;
			this.Count = this.Count + 1;
			slot.Change = 1;
			this.Indexes[(int)slot.Index].ContentId = contentId;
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
		// A record whose Value is already -1 is empty, so removing it again changes nothing.
		if ((usIndex != 65535) && (this.Indexes[(int)usIndex].Value != -1))
		{
			// Value -1 marks the record as empty before the sort moves it.
			this.Indexes[(int)usIndex].Value = -1;
			this.Count = this.Count - 1;
			this.Indexes.Sort();
			slot.Index = usIndex;
			slot.Change = -1;
		}
		return slot;
	}


	/**
	 * To return value
	 *
	 * @param	usIndex
	 *
	 * @return	value
	 */
	public short GetValue(ushort usIndex)
	{
		if (usIndex == 65535)
		{
			// 65535 maps to -1, the same empty marker Remove writes.
			return -1;
		}
		return this.Indexes[(int)usIndex].Value;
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
		return this.Indexes[(int)usIndex].ContentId;
	}


	/**
	 * To normalize table
	 */
	public void Sort()
	{
		this.Indexes.Sort();
	}


	/**
	 * To search the table
	 *
	 * @param	value
	 *
	 * @return	Index of the record, or 65535 if there is none
	 */
	public ushort FindByValue(int value)
	{
		ushort v2 = 0;
		List<SmallRecord>.Enumerator enumerator = this.Indexes.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.Value == value)
			{
				return v2;
			}
			v2 = (ushort)(v2 + 1u);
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
