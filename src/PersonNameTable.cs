using System;
using System.Collections.Generic;

public class PersonNameTable : TableBase
{
	public List<ShortRecord> Names;


	/**
	 * Constructor: capacity empty records.
	 *
	 * @param	capacity
	 */
	public PersonNameTable(int capacity)
	{
		this.Capacity = capacity;
		this.Names = EmptyRecords(capacity, () => new ShortRecord());
	}

	/**
	 * Destructor
	 */
	private void ReleaseEntries()
	{
		IDisposable _disposable = this.Names as IDisposable;
		if (_disposable != null)
		{
			_disposable.Dispose();
		}
	}


	/**
	 * To load PN file
	 *
	 * @param	br
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		int v2;
		this.Names.Clear();
		this.Count = 0;
		uint v6 = base.Read(br);
		v2 = 0;
		if (v2 < this.Capacity)
		{
			do
			{
				ShortRecord instance = new ShortRecord();
				v6 = instance.ReadFrom(br) + v6;
				this.Names.Add(instance);
				v2 = v2 + 1;
			}
			while (v2 < this.Capacity);
		}
		return v6;
	}


	/**
	 * To store PN file
	 *
	 * @param	bw
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		uint v4 = base.Write(bw);
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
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
		this.Names.Clear();
		this.Names.AddRange(EmptyRecords(this.Capacity, () => new ShortRecord()));
		this.Count = 0;
	}


	/**
	 * To add a record at the given index of this table
	 *
	 * @param	name
	 * @param	itemsSlot
	 * @param	id
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString name, Slot itemsSlot, ushort id)
	{
		Slot slot = new Slot();
		ByteString v9;
		// Duplicates are found with CompareWith(name, false), a different mode from the sort's
		// CompareWith(..., true).
		ushort v2 = this.Find(name);
		slot.Index = v2;
		if (v2 == 65535)
		{
			// Person names are limited to 31 bytes.
			v9 = new ByteString(31u);
			v9.AssignFrom(name);
			// The record at id is overwritten and Count is raised, so id should be an empty
			// slot such as one from FindEmpty.
			this.Names[(int)id].Name.AssignFrom(v9);
			short v3 = (short)itemsSlot.Index;
			this.Names[(int)id].ItemsIndex = v3;
			this.Count = this.Count + 1;
			this.InsertionSort();
			// The lookup uses the truncated 31-byte copy, since that is what was stored.
			slot.Index = this.Find(v9);
			slot.Change = 1;
		}
		return slot;
	}


	/**
	 * To remove the data from table
	 *
	 * @param	itemsSlot
	 * @param	id
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Remove(Slot itemsSlot, ushort id)
	{
		Slot slot = new Slot();
		if ((id != 65535) && (!this.Names[(int)id].Name.IsEmpty()))
		{
			// The old ItemsIndex is handed back through itemsSlot so the caller can remove what it pointed
			// to.
			itemsSlot.Index = (ushort)this.Names[(int)id].ItemsIndex;
			// If another record still uses that ItemsIndex, itemsSlot becomes 65535 and the caller keeps
			// it.
			this.ExcludeSharedItemsIndex(itemsSlot, id);
			this.Names[(int)id].Name.AssignText("");
			this.Names[(int)id].ItemsIndex = -1;
			this.Count = this.Count - 1;
			this.InsertionSort();
			slot.Index = id;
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
			return new ByteString(31u);
		}
		return this.Names[(int)usIndex].Name;
	}


	/**
	 * To return the items index of the record
	 *
	 * @param	id
	 *
	 * @return	the items index
	 */
	public ushort GetItemsIndex(ushort id)
	{
		if (id == 65535)
		{
			return 65535;
		}
		return (ushort)this.Names[(int)id].ItemsIndex;
	}


	/**
	 * To shift the items indices by the slot
	 *
	 * @param	itemsSlot
	 */
	public void ShiftIndices(Slot itemsSlot)
	{
		short v3;
		ShortRecord v2;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				v2 = enumerator.Current;
				v3 = v2.ItemsIndex;
				// The ItemsIndex is compared as a short, so -1, the empty marker set by Remove, is below
				// any index and is never shifted; the 65535 test on a short never matches.
				if ((v3 >= itemsSlot.Index) && (v3 != 65535))
				{
					// For example, with Index 5 and Change -1, an ItemsIndex of 7 becomes 6.
					v2.ItemsIndex = (short)(itemsSlot.Change + v3);
				}
			}
			while (enumerator.MoveNext());
		}
	}


	/**
	 * To find the first empty record
	 *
	 * @return	the index of the first empty record, or 65535 if there is none
	 */
	public ushort FindEmpty()
	{
		ushort v2 = 0;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.Name.IsEmpty())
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
		string strText;
		try
		{
			i = 1;
			while (i < this.Capacity)
			{
				ShortRecord instance = this.Names[i];
				v3 = i;
				while (v3 >= 1)
				{
					v4 = v3 - 1;
					// Empty records are left in place while used records move past them and past
					// larger names.
					if((this.Names[v4].Name.CompareWith(instance.Name, true) <= 0) && !this.Names[v4].Name.IsEmpty() || instance.Name.IsEmpty())
					{
						break;
					}
					else
					{
						this.Names[v3] = this.Names[v4];
						v3 = v4;
					}
				}
				this.Names[v3] = instance;
				i = i + 1;
			}
		}
		catch (System.Exception _exception)
		{
			strText = "A fatal error occurred.\n";
			strText += _exception.Message;
			System.Windows.Forms.MessageBox.Show(strText, "PNTable::Sort Error");
		}
	}


	/**
	 * To exclude the items index when another record still uses it
	 *
	 * @param	itemsSlot
	 * @param	id
	 */
	private void ExcludeSharedItemsIndex(Slot itemsSlot, ushort id)
	{
		ushort v2 = 0;
		ShortRecord v3;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				v3 = enumerator.Current;
				// The record being removed is skipped so that it cannot keep its own ItemsIndex alive.
				if (v2 != id)
				{
					if(v3.ItemsIndex == itemsSlot.Index)
					{
						itemsSlot.Index = 65535;
					}
				}
				v2 = (ushort)(v2 + 1u);
			}
			while (enumerator.MoveNext());
		}
	}


	/**
	 * To return the index of the specified name
	 *
	 * @param	name
	 *
	 * @return	the index of the specified name
	 */
	private ushort Find(ByteString name)
	{
		ushort v2 = 0;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if(enumerator.Current.Name.CompareWith(name, false) == 0)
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
