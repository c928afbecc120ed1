using System;
using System.IO;

/// <summary>
/// 4-byte record: swapped Value and ContentId. Value starts at -1 until read.
/// </summary>
public class SmallRecord : IComparable<SmallRecord>, IDisposable
{
	public short Value;
	public ushort ContentId;

	public SmallRecord()
	{
		Value = -1;
	}

	public uint ReadFrom(BinaryReader reader)
	{
		Value = ByteOrder.Swap(reader.ReadInt16());
		ContentId = (ushort)ByteOrder.Swap(reader.ReadInt16());
		return Checksum.Compute((ushort)Value, ContentId);
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = BitConverter.GetBytes(ByteOrder.Swap(Value));
		stream.Write(array, 0, array.Length);
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(ContentId));
		stream.Write(array2, 0, array2.Length);
		return Checksum.Compute((ushort)Value, ContentId);
	}

	public virtual int CompareTo(SmallRecord other)
	{
		// Value is compared as unsigned, so the default -1 (65535) sorts after all other values.
		// ContentId is ignored.
		return ((ushort)Value).CompareTo((ushort)other.Value);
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
