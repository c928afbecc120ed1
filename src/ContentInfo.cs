using System;

/// <summary>
/// One content (track) of the player's database; an Id of 65535 means it has not been given a slot
/// yet. The database, the playlist files, the printer and the player panel all use this record.
/// </summary>
public class ContentInfo
{
	/* Instance Variables */
	public ushort Id;
	// The file's 8.3 name (13-byte block) and its folder under the device root (239-byte block).
	public string FileName;
	public string FolderPath;
	// The 68-byte name the database keys the content by.
	public string ContentName;
	// Shown in error texts only.
	public string FilePath;
	public ushort Group;
	// Length in 1/75 s.
	public uint Length;
	// The value kept in the genre table; -1 means none.
	public short GenreCode;
	// BPM x10 (600..5999); -1 means unknown.
	public int Bpm;
	// The track's 320 waveform bytes; null until they are computed.
	public byte[] WaveData;
	public ByteString Title;
	public ByteString Artist;
	public ByteString Album;
	public ByteString Keyword;
	// Break points A (0) and B (1) in samples at 44.1 kHz; -1 means unset.
	private long[] breakPoints;

	public ContentInfo(string folderPath, string fileName)
	{
		this.Id = 65535;
		this.FolderPath = folderPath;
		this.FileName = fileName;
		this.ContentName = "";
		this.FilePath = "";
		this.GenreCode = -1;
		this.Bpm = -1;
		this.Title = new ByteString(32u);
		this.Artist = new ByteString(31u);
		this.Album = new ByteString(31u);
		this.Keyword = new ByteString(50u);
		this.breakPoints = new long[] { -1L, -1L };
	}

	public long GetBreakPoint(int index)
	{
		return this.breakPoints[index];
	}

	public void SetBreakPoint(int index, long samples)
	{
		this.breakPoints[index] = samples;
	}
}
