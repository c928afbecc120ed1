/*
 * Reads and writes a fixed header made of one 32-bit length followed by ten 16-bit handle fields,
 * passing each value through ByteOrder.Swap. ReadFrom consumes 24 bytes in field order, and
 * WriteTo emits the fields in that same order, so what one writes the other reads back. Both
 * return the same checksum, computed from the current field values. The constructor calls
 * ResetDefaults, so a fresh header holds sentinel values until ReadFrom overwrites them.
 */
using System;
using System.IO;

public class FileHeader : IDisposable
{
	public uint Length;
	public ushort ContentHandle;
	public ushort TitleHandle;
	public ushort Group;
	public ushort FileHandle;
	public ushort ArtistHandle;
	public ushort AlbumHandle;
	public ushort KeywordHandle;
	public ushort GenreHandle;
	public ushort BpmHandle;
	public ushort RebuildMark;

	public FileHeader()
	{
		ResetDefaults();
	}

	public uint ReadFrom(BinaryReader reader)
	{
		// Fields are read in exact disk order. Reordering a line here without also changing
		// WriteTo and ComputeChecksum shifts every later field.
		Length = (uint)ByteOrder.Swap(reader.ReadInt32());
		ContentHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		TitleHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		Group = (ushort)ByteOrder.Swap(reader.ReadInt16());
		FileHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		ArtistHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		AlbumHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		KeywordHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		GenreHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		BpmHandle = (ushort)ByteOrder.Swap(reader.ReadInt16());
		RebuildMark = (ushort)ByteOrder.Swap(reader.ReadInt16());
		// RebuildMark itself is included in the sum, so changing it changes the returned checksum.
		return ComputeChecksum();
	}

	public uint WriteTo(BufferedStream stream)
	{
		// Each value is swapped before BitConverter turns it into bytes, mirroring the swap in
		// ReadFrom.
		byte[] array = BitConverter.GetBytes(ByteOrder.Swap(Length));
		byte[] array2 = BitConverter.GetBytes(ByteOrder.Swap(ContentHandle));
		byte[] array3 = BitConverter.GetBytes(ByteOrder.Swap(TitleHandle));
		byte[] array4 = BitConverter.GetBytes(ByteOrder.Swap(Group));
		byte[] array5 = BitConverter.GetBytes(ByteOrder.Swap(FileHandle));
		byte[] array6 = BitConverter.GetBytes(ByteOrder.Swap(ArtistHandle));
		byte[] array7 = BitConverter.GetBytes(ByteOrder.Swap(AlbumHandle));
		byte[] array8 = BitConverter.GetBytes(ByteOrder.Swap(KeywordHandle));
		byte[] array9 = BitConverter.GetBytes(ByteOrder.Swap(GenreHandle));
		byte[] array10 = BitConverter.GetBytes(ByteOrder.Swap(BpmHandle));
		byte[] array11 = BitConverter.GetBytes(ByteOrder.Swap(RebuildMark));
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
		// The checksum comes from the fields, not from the bytes written, so it equals what
		// ReadFrom returns for the same values.
		return ComputeChecksum();
	}

	public void ResetDefaults()
	{
		// Every field except RebuildMark starts at all-ones, so an unread header is distinguishable from a
		// zeroed one.
		Length = uint.MaxValue;
		Group = 65535;
		TitleHandle = 65535;
		ContentHandle = 65535;
		AlbumHandle = 65535;
		ArtistHandle = 65535;
		FileHandle = 65535;
		GenreHandle = 65535;
		KeywordHandle = 65535;
		BpmHandle = 65535;
		RebuildMark = 0;
	}

	/// <summary>
	/// Sums Length with pairwise checksums of the ten ushort fields. Pairing order must match the
	/// field order, since Checksum.Compute takes two values per call.
	/// </summary>
	private uint ComputeChecksum()
	{
		// The sum is kept in a uint and can exceed its range. For example, the default Length of
		// uint.MaxValue plus any nonzero pair wraps to a small value in the default unchecked
		// context.
		uint num = Length;
		num += Checksum.Compute(ContentHandle, TitleHandle);
		num += Checksum.Compute(Group, FileHandle);
		num += Checksum.Compute(ArtistHandle, AlbumHandle);
		num += Checksum.Compute(KeywordHandle, GenreHandle);
		return num + Checksum.Compute(BpmHandle, RebuildMark);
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
