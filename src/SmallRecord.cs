using System;
using System.IO;

/// <summary>
/// 4-byte record: swapped Kind and ContentId. Kind starts at -1 until read.
/// </summary>
public class SmallRecord : IComparable<SmallRecord>, IDisposable
{
	public short Kind;
	public ushort ContentId;

	public SmallRecord()
	{
		Kind = -1;
	}

	public uint ReadFrom(BinaryReader reader)
	{
		Kind = ByteOrder.Swap(reader.ReadInt16());
		ContentId = (ushort)ByteOrder.Swap(reader.ReadInt16());
		return Checksum.Compute((ushort)Kind, ContentId);
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = BitConverter.GetBytes(ByteOrder.Swap(Kind));
		stream.Write(array, 0, array.Length);
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(ContentId));
		stream.Write(array2, 0, array2.Length);
		return Checksum.Compute((ushort)Kind, ContentId);
	}

	public virtual int CompareTo(SmallRecord other)
	{
		// Kind is compared as unsigned, so the default -1 (65535) sorts after all other kinds.
		// ContentId is ignored.
		ushort num = (ushort)other.Kind;
		ushort num2 = (ushort)Kind;
		return num2.CompareTo(num);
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
