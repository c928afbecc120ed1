using System;
using System.IO;

/// <summary>
/// 4-byte record: swapped Kind and Index. Kind starts at -1 until read.
/// </summary>
public class SmallRecord : IComparable<SmallRecord>, IDisposable
{
	public short Kind;
	public ushort Index;

	public SmallRecord()
	{
		Kind = -1;
	}

	public uint ReadFrom(BinaryReader reader)
	{
		Kind = ByteOrder.Swap(reader.ReadInt16());
		Index = (ushort)ByteOrder.Swap(reader.ReadInt16());
		return Checksum.Compute((ushort)Kind, Index);
	}

	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = BitConverter.GetBytes(ByteOrder.Swap(Kind));
		stream.Write(array, 0, array.Length);
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(Index));
		stream.Write(array2, 0, array2.Length);
		return Checksum.Compute((ushort)Kind, Index);
	}

	public virtual int CompareTo(SmallRecord other)
	{
		// Kind is compared as unsigned, so the default -1 (65535) sorts after all other kinds.
		// Index is ignored.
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
