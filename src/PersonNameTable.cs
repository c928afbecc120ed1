using System;
using System.Collections.Generic;
using System.Windows.Forms;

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
	 * @param	Name
	 * @param	vzPrev
	 * @param	Prev
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Add(ByteString Name, Slot vzPrev, ushort Prev)
	{
		Slot vRet = new Slot();
		ByteString v9;
		// Duplicates are found with CompareWith(Name, false), a different mode from the sort's
		// CompareWith(..., true).
		ushort v2 = this.Find(Name);
		vRet.Index = v2;
		if (v2 == 65535)
		{
			// Person names are limited to 31 bytes.
			v9 = new ByteString(31u);
			v9.AssignFrom(Name);
			// The record at Prev is overwritten and Count is raised, so Prev should be an empty
			// slot such as one from FindEmpty.
			this.Names[(int)Prev].Payload.AssignFrom(v9);
			short v3 = (short)vzPrev.Index;
			this.Names[(int)Prev].Type = v3;
			this.Count = this.Count + 1;
			this.InsertionSort();
			// The lookup uses the truncated 31-byte copy, since that is what was stored.
			vRet.Index = this.Find(v9);
			vRet.Change = 1;
		}
		return vRet;
	}


	/**
	 * To remove the data from table
	 *
	 * @param	vzPrev
	 * @param	Prev
	 *
	 * @return	the index of the record and the change of the count
	 */
	public Slot Remove(Slot vzPrev, ushort Prev)
	{
		Slot vRet = new Slot();
		if ((Prev != 65535) && (!this.Names[(int)Prev].Payload.IsEmpty()))
		{
			// The old Type is handed back through vzPrev so the caller can remove what it pointed
			// to.
			vzPrev.Index = (ushort)this.Names[(int)Prev].Type;
			// If another record still uses that Type, vzPrev becomes 65535 and the caller keeps
			// it.
			this.ExcludeSharedType(vzPrev, Prev);
			this.Names[(int)Prev].Payload.AssignText("");
			this.Names[(int)Prev].Type = -1;
			this.Count = this.Count - 1;
			this.InsertionSort();
			vRet.Index = Prev;
			vRet.Change = -1;
		}
		return vRet;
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
		return this.Names[(int)usIndex].Payload;
	}


	/**
	 * To return usPnPrev
	 *
	 * @param	Prev
	 *
	 * @return	usPnPrev
	 */
	public ushort GetIndex(ushort Prev)
	{
		if (Prev == 65535)
		{
			return 65535;
		}
		return (ushort)this.Names[(int)Prev].Type;
	}


	/**
	 * To update pn_prev
	 *
	 * @param	vzIndex
	 */
	public void ShiftIndices(Slot vzIndex)
	{
		short v3;
		ShortRecord v2;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				v2 = enumerator.Current;
				v3 = v2.Type;
				// The Type is compared as a short, so -1, the empty marker set by Remove, is below
				// any index and is never shifted; the 65535 test on a short never matches.
				if ((v3 >= vzIndex.Index) && (v3 != 65535))
				{
					// For example, with Index 5 and Change -1, a Type of 7 becomes 6.
					v2.Type = (short)(vzIndex.Change + v3);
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
			if (enumerator.Current.Payload.IsEmpty())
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
					if((this.Names[v4].Payload.CompareWith(instance.Payload, true) <= 0) && !this.Names[v4].Payload.IsEmpty() || instance.Payload.IsEmpty())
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
	 * To exclude pn_prev when another record still uses it
	 *
	 * @param	check
	 * @param	iTarget
	 */
	private void ExcludeSharedType(Slot check, ushort iTarget)
	{
		ushort v2 = 0;
		ShortRecord v3;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				v3 = enumerator.Current;
				// The record being removed is skipped so that it cannot keep its own Type alive.
				if (v2 != iTarget)
				{
					if(v3.Type == check.Index)
					{
						check.Index = 65535;
					}
				}
				v2 = (ushort)(v2 + 1u);
			}
			while (enumerator.MoveNext());
		}
	}


	/**
	 * To return index of the specified Position
	 *
	 * @param	Position
	 *
	 * @return	Index of the specified Position
	 */
	private ushort Find(ByteString Position)
	{
		ushort v2 = 0;
		List<ShortRecord>.Enumerator enumerator = this.Names.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if(enumerator.Current.Payload.CompareWith(Position, false) == 0)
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
