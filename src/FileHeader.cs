using System;
using System.IO;

/// <summary>
/// Header is 4 + 10×2 = 24 bytes on disk. Every field is byte-swapped on read and write, so field
/// order here is the file layout.
/// </summary>
public class FileHeader : IDisposable
{
	public uint Tag;
	public ushort Width;
	public ushort Height;
	public ushort Depth;
	public ushort Flags;
	public ushort Reserved;
	public ushort Offset;
	public ushort Length;
	public ushort Extra;
	public ushort Version;
	public ushort Crc;

	public FileHeader()
	{
		ResetDefaults();
	}

	/// <summary>
	/// Returns the additive checksum of the values just read, not a check against a stored value.
	/// The caller accumulates it.
	/// </summary>
	public uint ReadFrom(BinaryReader reader)
	{
		Tag = (uint)ByteOrder.Swap(reader.ReadInt32());
		Width = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Height = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Depth = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Flags = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Reserved = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Offset = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Length = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Extra = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Version = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Crc = (ushort)ByteOrder.Swap(reader.ReadInt16());
		// Crc itself is included in the sum, so changing it changes the returned checksum.
		return ComputeChecksum();
	}

	/// <summary>
	/// Writes fields in the same order ReadFrom reads them. Reordering either side breaks
	/// round-tripping.
	/// </summary>
	public uint WriteTo(BufferedStream stream)
	{
		byte[] array = BitConverter.GetBytes(ByteOrder.Swap(Tag));
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(Width));
		byte[] array3 = BitConverter.GetBytes(ByteOrder.Swap(Height));
		byte[] array4 = BitConverter.GetBytes(ByteOrder.Swap(Depth));
		byte[] array5 = BitConverter.GetBytes(ByteOrder.Swap(Flags));
		byte[] array6 = BitConverter.GetBytes(ByteOrder.Swap(Reserved));
		byte[] array7 = BitConverter.GetBytes(ByteOrder.Swap(Offset));
		byte[] array8 = BitConverter.GetBytes(ByteOrder.Swap(Length));
		byte[] array9 = BitConverter.GetBytes(ByteOrder.Swap(Extra));
		byte[] array10 = BitConverter.GetBytes(ByteOrder.Swap(Version));
		byte[] array11 = BitConverter.GetBytes(ByteOrder.Swap(Crc));
		stream.Write(array, 0, array.Length);
		stream.Write(array2, 0, array2.Length);
		stream.Write(array3, 0, array3.Length);
		stream.Write(array4, 0, array4.Length);
		stream.Write(array5, 0, array5.Length);
		stream.Write(array6, 0, array6.Length);
		stream.Write(array7, 0, array7.Length);
		stream.Write(array8, 0, array8.Length);
		stream.Write(array9, 0, array9.Length);
		stream.Write(array10, 0, array10.Length);
		stream.Write(array11, 0, array11.Length);
		return ComputeChecksum();
	}

	public void ResetDefaults()
	{
		// Every field except Crc starts at all-ones, so an unread header is distinguishable from a
		// zeroed one.
		Tag = uint.MaxValue;
		Depth = 65535;
		Height = 65535;
		Width = 65535;
		Offset = 65535;
		Reserved = 65535;
		Flags = 65535;
		Extra = 65535;
		Length = 65535;
		Version = 65535;
		Crc = 0;
	}

	/// <summary>
	/// Sums Tag with pairwise checksums of the ten ushort fields. Pairing order must match the
	/// field order, since Checksum.Compute takes two values per call.
	/// </summary>
	private uint ComputeChecksum()
	{
		uint num = Tag;
		num += Checksum.Compute(Width, Height);
		num += Checksum.Compute(Depth, Flags);
		num += Checksum.Compute(Reserved, Offset);
		num += Checksum.Compute(Length, Extra);
		return num + Checksum.Compute(Version, Crc);
	}

	protected virtual void Dispose8(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose8(true);
		GC.SuppressFinalize(this);
	}
}
