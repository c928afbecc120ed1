using System;

/// <summary>
/// The database and playlist files are big-endian: each value is swapped between the file's byte
/// order and the host's. Every overload returns its own type, so a written value keeps its width.
/// </summary>
public static class ByteOrder
{
	public static uint Swap(uint value)
	{
		return (value >> 24) | ((value >> 8) & 0x0000ff00u) | ((value << 8) & 0x00ff0000u) | (value << 24);
	}

	public static int Swap(int value)
	{
		return (int)Swap((uint)value);
	}

	public static ushort Swap(ushort value)
	{
		return (ushort)((value >> 8) | (value << 8));
	}

	public static short Swap(short value)
	{
		return (short)Swap((ushort)value);
	}
}
