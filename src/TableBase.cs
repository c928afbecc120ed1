using System;
using System.Collections.Generic;

public abstract class TableBase : IDisposable
{
	protected int DataSize;

	protected int Count;

	protected int Capacity;


	/**
	 * Constructor
	 */
	public TableBase()
	{
		// This default is replaced by the value read from the file header.
		this.DataSize = 1048577;
		this.Capacity = 0;
		this.Count = 0;
	}


	/**
	 * capacity empty records made by newRecord: an add writes at index Count and Write stores every
	 * record, so a table holds them all from the start.
	 *
	 * @param	capacity
	 * @param	newRecord
	 *
	 * @return	the records
	 */
	protected static List<T> EmptyRecords<T>(int capacity, Func<T> newRecord)
	{
		List<T> records = new List<T>();
		for (int i = 0; i < capacity; i++)
		{
			records.Add(newRecord());
		}
		return records;
	}


	/**
	 * To load
	 *
	 * @param	br
	 *
	 * @return	Sum of the read values.
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		// The header is two 32-bit values, the data size then the record count, converted by
		// ByteOrder.
		this.DataSize = (int)ByteOrder.Swap(br.ReadUInt32());
		uint count = ByteOrder.Swap(br.ReadUInt32());
		this.Count = (int)count;
		// The returned sum is the header's share of the file checksum.
		return (uint)this.DataSize + count;
	}


	/**
	 * To store
	 *
	 * @param	bw
	 *
	 * @return	Sum of the written values.
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		byte[] countBytes;
		byte[] dataSizeBytes = BitConverter.GetBytes(ByteOrder.Swap(this.DataSize));
		countBytes = BitConverter.GetBytes(ByteOrder.Swap(this.Count));
		// The write order, data size then count, must match the order Read expects.
		bw.Write(dataSizeBytes, 0, dataSizeBytes.Length);
		bw.Write(countBytes, 0, countBytes.Length);
		return (uint)this.Count + (uint)this.DataSize;
	}


	/**
	 * To return the number of records
	 *
	 * @return	the number of records
	 */
	public int GetCount()
	{
		return this.Count;
	}

	
	/**
	 * To return the capacity of the table
	 *
	 * @return	the capacity of the table
	 */
	public int GetCapacity()
	{
		return this.Capacity;
	}


	/**
	 * To determine whether the table has room for another record
	 */
	public bool HasRoom()
	{
		// Count is the number of used records, while Capacity is the fixed number of record slots
		// held in the list.
		return this.Count < this.Capacity;
	}


	/**
	 * This method is called by the public Dispose().
	 *
	 * @param	disposing
	 */
	protected virtual void Dispose(bool disposing)
	{
	}
	/**
	 * To destroy the class instance
	 */
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
