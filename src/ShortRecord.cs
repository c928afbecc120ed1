using System;
using System.IO;

/// <summary>
/// 36-byte record: swapped ItemsIndex and Count, 31 name bytes and a 1-byte Status.
/// </summary>
public class ShortRecord : IComparable<ShortRecord>, IDisposable
{
	public short ItemsIndex;
	public short Count;
	public ByteString Name;
	public byte Status;

	public ShortRecord()
	{
		ItemsIndex = -1;
		Name = new ByteString(31u);
	}

	public uint ReadFrom(BinaryReader reader)
	{
		ItemsIndex = ByteOrder.Swap(reader.ReadInt16());
		Count = ByteOrder.Swap(reader.ReadInt16());
		byte[] array = new byte[31];
		int num = 0;
		while (num < 31)
		{
			array[num] = reader.ReadByte();
			num++;
		}
		Name = new ByteString(31u);
		Name.SetData(array, 31u);
		Status = reader.ReadByte();
		return ComputeChecksum();
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = Name.GetBytes();
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(ItemsIndex));
		stream.Write(array2, 0, array2.Length);
		byte[] array3 = BitConverter.GetBytes(ByteOrder.Swap(Count));
		stream.Write(array3, 0, array3.Length);
		int num = 0;
		// Only 30 name bytes are written from the block, then a forced zero. Byte 31 is always
		// a terminator.
		while (num < 30)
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
		stream.WriteByte(Status);
		return ComputeChecksum();
	}

	public virtual int CompareTo(ShortRecord other)
	{
		int num = 1;
		if (Name.IsEmpty() || other.Name.IsEmpty())
		{
			num = -1;
		}
		// Compares raw name bytes, with no sort key, and inverts the order when either name
		// is empty.
		return Name.CompareWithValue(other.Name) * num;
	}

	private uint ComputeChecksum()
	{
		// ItemsIndex and Count are reinterpreted as unsigned, so -1 contributes 65535. Only the first 30
		// name bytes count, matching what WriteTo emits before the terminator.
		uint sum = Checksum.Compute((ushort)ItemsIndex, (ushort)Count);
		sum = Checksum.Compute(Name.GetBytes(), 30) + sum;
		return Status + sum;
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
