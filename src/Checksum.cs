using System;

/// <summary>
/// The shares of the database file's checksum that the records add up; a record's read and write
/// give equal shares for equal data.
/// </summary>
public static class Checksum
{
	// The 32-bit word the two values form on disk, the first one high.
	public static uint Compute(ushort high, ushort low)
	{
		return ((uint)high << 16) | low;
	}

	// The sum of the first count bytes; callers leave out the terminator.
	public static uint Compute(byte[] bytes, int count)
	{
		uint sum = 0;
		for (int i = 0; i < count && i < bytes.Length; i++)
		{
			sum += bytes[i];
		}
		return sum;
	}
}
