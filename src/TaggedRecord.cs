using System;
using System.IO;

/// <summary>
/// On disk this is Size text bytes, a 1-byte Tag and a 4-byte swapped ContentId. Size + 5 bytes in all.
/// </summary>
public class TaggedRecord : IComparable<TaggedRecord>, IDisposable
{
	public ByteString PrimaryBlock;
	public ByteString SortKey;
	public byte Tag;
	public int ContentId;
	public int Size;

	public TaggedRecord(int size)
	{
		Size = size;
		PrimaryBlock = new ByteString((uint)Size);
		SortKey = new ByteString((uint)Size);
	}

	public uint ReadFrom(BinaryReader reader)
	{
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
		// Sort key from the text, used by CompareTo.
		SortKey.AssignFrom(SortKeyBuilder.BuildSortKey(PrimaryBlock, Size));
		Tag = reader.ReadByte();
		ContentId = ByteOrder.Swap(reader.ReadInt32());
		// Tag and ContentId are added as integers. A negative ContentId wraps in the unsigned sum.
		return (uint)(Tag + ContentId) + Checksum.Compute(PrimaryBlock.GetBytes(), Size - 1);
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = PrimaryBlock.GetBytes();
		int num = 0;
		// The last text byte is always written as zero, so text longer than Size - 1 is cut off.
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
		stream.WriteByte(Tag);
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(ContentId));
		stream.Write(array2, 0, array2.Length);
		return (uint)(Tag + ContentId) + Checksum.Compute(PrimaryBlock.GetBytes(), Size - 1);
	}

	public virtual int CompareTo(TaggedRecord other)
	{
		int num = 1;
		// An empty text on either side flips the sign, so there is no tie-breaker and equal keys
		// compare as 0.
		if (PrimaryBlock.IsEmpty() || other.PrimaryBlock.IsEmpty())
		{
			num = -1;
		}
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
