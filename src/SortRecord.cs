using System;

public class SortRecord : IComparable<SortRecord>, IDisposable
{
	public ByteString PrimaryKey;

	public ByteString SortKey;

	public short Priority;

	public int Rank;


	/**
	 * Constructor
	 */
	public SortRecord()
	{
		// Both keys hold 50 bytes, the fixed width of the key field in the record layout.
		this.PrimaryKey = new ByteString(50u);
		this.SortKey = new ByteString(50u);
	}


	/**
	 * To load
	 *
	 * @param	br
	 *
	 * @return	Sum of the read values and the checksum of the key.
	 */
	public uint Read(System.IO.BinaryReader br)
	{
		// The record is a 50-byte key, then a 16-bit priority, then a 32-bit rank.
		int v2;
		byte[] array = new byte[50];
		v2 = 0;
		do
		{
			array[v2] = br.ReadByte();
			v2 = v2 + 1;
		}
		while ((uint)v2 < 50);
		this.PrimaryKey = new ByteString(50u);
		this.PrimaryKey.SetData(array, 50u);
		this.SortKey = new ByteString(50u);
		// The sort key is derived from the primary key, never read from the file.
		this.SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(this.PrimaryKey, 50));
		this.Priority = ByteOrder.Swap(br.ReadInt16());
		this.Rank = ByteOrder.Swap(br.ReadInt32());
		// The returned sum feeds the caller's running checksum, so it must match what Write
		// returns for the same record.
		return (uint)this.Priority + (uint)this.Rank + Checksum.Compute(this.PrimaryKey.GetBytes(), 49);
	}


	/**
	 * To store
	 *
	 * @param	bw
	 *
	 * @return	Sum of the written values and the checksum of the key.
	 */
	public uint Write(System.IO.BufferedStream bw)
	{
		int v5;
		byte[] rankBytes;
		byte[] priorityBytes;
		byte[] array2 = this.PrimaryKey.GetBytes();
		v5 = 0;
		// Only 49 key bytes are copied; the 50th is always written as 0, so the stored key is
		// always terminated.
		while ((uint)v5 < 49)
		{
			if (v5 < array2.Length)
			{
				bw.WriteByte(array2[v5]);
			}
			else
			{
				bw.WriteByte(0);
			}
			v5 = v5 + 1;
		}
		bw.WriteByte(0);
		priorityBytes = BitConverter.GetBytes(ByteOrder.Swap(this.Priority));
		bw.Write(priorityBytes, 0, priorityBytes.Length);
		rankBytes = BitConverter.GetBytes(ByteOrder.Swap(this.Rank));
		bw.Write(rankBytes, 0, rankBytes.Length);
		// This matches the value Read returns, so a load and a store of the same data agree.
		return (uint)this.Priority + (uint)this.Rank + Checksum.Compute(this.PrimaryKey.GetBytes(), 49);
	}


	/**
	 * Implementation of the IComparable interface.
	 * This method is used as a predicate when you call the Sort
	 * method.
	 *
	 * @param	other
	 */
	public virtual int CompareTo(SortRecord other)
	{
		int sign = 1;
		// When either primary key is empty, the result is negated, which reverses the
		// order for that pair.
		if (this.PrimaryKey.IsEmpty() || other.PrimaryKey.IsEmpty())
		{
			sign = -1;
		}
		// Records are ordered by the article-free sort key first and fall back to the primary key
		// only on a tie.
		int result = this.SortKey.CompareWithValue(other.SortKey);
		if (result == 0)
		{
			return this.PrimaryKey.CompareWith(other.PrimaryKey, true) * sign;
		}
		return result * sign;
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
