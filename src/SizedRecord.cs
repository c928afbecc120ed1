using System;
using System.IO;

/// <summary>
/// On disk this is a 4-byte swapped ContentId, Size bytes of text and, only when Size is 68, a 12-byte
/// trailer.
/// </summary>
public class SizedRecord : IComparable<SizedRecord>, IDisposable
{
	public int ContentId;
	public ByteString PrimaryBlock;
	public ByteString SortKey;
	public ByteString TrailerBlock;
	public int Size;

	public SizedRecord(int size)
	{
		ContentId = -1;
		Size = size;
		PrimaryBlock = new ByteString((uint)Size);
		SortKey = new ByteString((uint)Size);
		// Trailer buffer is 13 bytes, one more than the 12 stored.
		TrailerBlock = new ByteString(13u);
	}

	public uint ReadFrom(BinaryReader reader)
	{
		ContentId = ByteOrder.Swap(reader.ReadInt32());
		byte[] array = new byte[Size];
		int num = 0;
		while (num < Size)
		{
			array[num] = reader.ReadByte();
			num++;
		}
		PrimaryBlock = new ByteString((uint)Size);
		PrimaryBlock.SetData(array, (uint)Size);
		SortKey = new ByteString((uint)Size);
		// The sort key is derived from the text and used by CompareTo instead of
		// the raw bytes.
		SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(PrimaryBlock, Size));
		// Only the 68-byte record size carries a trailer. Other sizes keep the trailer from the
		// constructor.
		if (Size == 68)
		{
			num = 0;
			while (num < 12)
			{
				// Reuses the text buffer for the trailer, so it needs Size ≥ 13. The 13-byte
				// SetData also copies one leftover text byte past the 12 read.
				array[num] = reader.ReadByte();
				num++;
			}
			TrailerBlock = new ByteString(13u);
			TrailerBlock.SetData(array, 13u);
		}
		uint sum = (uint)ContentId;
		// Only Size - 1 text bytes count, because the last byte is always written as a zero
		// terminator.
		sum = Checksum.Compute(PrimaryBlock.GetBytes(), Size - 1) + sum;
		return Checksum.Compute(TrailerBlock.GetBytes(), 12) + sum;
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = PrimaryBlock.GetBytes();
		byte[] array2 = TrailerBlock.GetBytes();
		byte[] array3 = BitConverter.GetBytes(ByteOrder.Swap(ContentId));
		stream.Write(array3, 0, array3.Length);
		int num = 0;
		// Writes Size - 1 bytes, padding short text with zeros, then a forced terminator, so the
		// record is always exactly Size bytes.
		while (num < Size - 1)
		{
			if (num < array.Length)
			{
				stream.WriteByte(array[num]);
			}
			else
			{
				stream.WriteByte(0);
			}
			num++;
		}
		stream.WriteByte(0);
		if (Size == 68)
		{
			num = 0;
			while (num < 12)
			{
				if (num < array2.Length)
				{
					stream.WriteByte(array2[num]);
				}
				else
				{
					stream.WriteByte(0);
				}
				num++;
			}
		}
		uint sum = (uint)ContentId;
		sum = Checksum.Compute(PrimaryBlock.GetBytes(), Size - 1) + sum;
		return Checksum.Compute(TrailerBlock.GetBytes(), 12) + sum;
	}

	public virtual int CompareTo(SizedRecord other)
	{
		int num = 1;
		// When either text is empty the key order is inverted. Ties fall back to ContentId, giving a
		// stable total order.
		if (PrimaryBlock.IsEmpty() || other.PrimaryBlock.IsEmpty())
		{
			num = -1;
		}
		int num2 = SortKey.CompareWithValue(other.SortKey);
		if (num2 != 0)
		{
			return num2 * num;
		}
		return ContentId.CompareTo(other.ContentId);
	}

	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
