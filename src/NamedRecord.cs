/*
 * Reads and writes a fixed record made of a 16-bit code, a 16-bit content id, a 50-byte name and a
 * 16-bit trailer, swapping the numeric fields through ByteOrder.Swap. ReadFrom also builds SortKey
 * from the name, and CompareTo orders records by that key. ReadFrom and WriteTo return the same
 * checksum, which covers the code, the content id, the first 49 name bytes and the trailer.
 */
using System;
using System.IO;

/// <summary>
/// 56-byte record on disk: swapped Code and ContentId, 50 name bytes, and a swapped 2-byte Trailer.
/// </summary>
public class NamedRecord : IComparable<NamedRecord>, IDisposable
{
	public short Code;
	public ushort ContentId;
	public ByteString NameBlock;
	public ByteString SortKey;
	public short Trailer;

	public NamedRecord()
	{
		NameBlock = new ByteString(50u);
		SortKey = new ByteString(50u);
		Code = 0;
	}

	public uint ReadFrom(BinaryReader reader)
	{
		Code = ByteOrder.Swap(reader.ReadInt16());
		ContentId = (ushort)ByteOrder.Swap(reader.ReadInt16());
		byte[] array = new byte[50];
		int num = 0;
		while (num < 50)
		{
			array[num] = reader.ReadByte();
			num++;
		}
		NameBlock = new ByteString(50u);
		NameBlock.SetData(array, 50u);
		SortKey = new ByteString(50u);
		// SortKey is derived from the name, not read from the file. It is never written.
		SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(NameBlock, 50));
		Trailer = ByteOrder.Swap(reader.ReadInt16());
		// Only 49 name bytes are counted, because WriteTo forces the 50th byte to zero.
		return (uint)Trailer + (Checksum.Compute((ushort)Code, ContentId) + Checksum.Compute(NameBlock.GetBytes(), 49));
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = NameBlock.GetBytes();
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(Code));
		stream.Write(array2, 0, array2.Length);
		byte[] array3 = BitConverter.GetBytes(ByteOrder.Swap(ContentId));
		stream.Write(array3, 0, array3.Length);
		int num = 0;
		// A shorter name buffer is padded with zeros up to 49 bytes.
		while (num < 49)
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
		byte[] array4 = BitConverter.GetBytes(ByteOrder.Swap(Trailer));
		stream.Write(array4, 0, array4.Length);
		return (uint)Trailer + (Checksum.Compute((ushort)Code, ContentId) + Checksum.Compute(NameBlock.GetBytes(), 49));
	}

	public virtual int CompareTo(NamedRecord other)
	{
		int num = 1;
		if (NameBlock.IsEmpty() || other.NameBlock.IsEmpty())
		{
			num = -1;
		}
		// SortKey is refreshed only in ReadFrom, so editing NameBlock afterwards leaves the
		// ordering on the old key.
		return SortKey.CompareWithValue(other.SortKey) * num;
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
