using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using NLayer;

public partial class ThreadedWorker
{
	protected int Progress;

	/// <summary>
	/// Buffers of size entries; the subclasses use BufferSize (320).
	/// </summary>
	public ThreadedWorker(int size)
	{
		AllocateBuffers(size);
	}

	/// <summary>
	/// Starts the worker on a PCM WAV or MP3 file with fresh buffers; false while a run still goes.
	/// Each column's byte is the peak of its samples scaled to 0..BitmapHeight; a failed run leaves
	/// its message in ErrorMessage.
	/// </summary>
	public bool StartWorker(string path)
	{
		if (IsWorkerRunning())
		{
			return false;
		}
		AllocateBuffers(BufferSize);
		FilePath = path;
		WorkerThread = new Thread(RunWorker);
		WorkerThread.IsBackground = true;
		WorkerThread.Start();
		return true;
	}

	/// <summary>
	/// Whether the run must end after the milliseconds and sample frames it has used so far; the
	/// plain worker has no limit.
	/// </summary>
	protected virtual bool IsOverLimit(long milliseconds, long frames)
	{
		return false;
	}

	private void RunWorker()
	{
		Stopwatch clock = Stopwatch.StartNew();
		float[] chunk = new float[4096];
		long frames = 0;
		try
		{
			using (FileStream file = File.OpenRead(FilePath))
			using (BinaryReader reader = new BinaryReader(file))
			{
				int channels;
				int width;
				bool wave = ReadWaveHeader(reader, out channels, out width);
				if (!wave)
				{
					file.Position = 0;
				}
				using (MpegFile mpeg = wave ? null : new MpegFile(file))
				{
					if (mpeg != null)
					{
						channels = mpeg.Channels;
						TotalFrames = (ulong)(mpeg.Length / 4 / channels);
					}
					// The accumulator counts the frames of the current column, carrying the fraction over.
					double perColumn = (double)TotalFrames / ColumnLevels.Length;
					while (Position < ColumnLevels.Length && (ulong)frames < TotalFrames)
					{
						if (StopRequested)
						{
							return;
						}
						if (IsOverLimit(clock.ElapsedMilliseconds, frames))
						{
							ErrorMessage = "The waveform run went over its time or sample limit.";
							return;
						}
						int count = (mpeg != null) ? mpeg.ReadSamples(chunk, 0, chunk.Length) : ReadWaveSamples(reader, width, chunk, ((long)TotalFrames - frames) * channels);
						if (count <= 0)
						{
							break;
						}
						for (int i = 0; i + channels <= count && Position < ColumnLevels.Length; i += channels)
						{
							for (int c = 0; c < channels; c++)
							{
								ColumnRange[0] = Math.Min(ColumnRange[0], chunk[i + c]);
								ColumnRange[1] = Math.Max(ColumnRange[1], chunk[i + c]);
							}
							frames++;
							Accumulator += 1.0;
							if (Accumulator >= perColumn)
							{
								Accumulator -= perColumn;
								EndColumn();
							}
						}
					}
					// Rounding can leave the last column open at the end of the samples.
					if (Position < ColumnLevels.Length && frames > 0)
					{
						EndColumn();
					}
				}
			}
		}
		catch (Exception ex)
		{
			ErrorMessage = ex.Message;
		}
	}

	/// <summary>
	/// Closes the column at Position: its level is the larger of its lowest and highest sample
	/// (ColumnRange 0 and 1) in size, its byte that level times BitmapHeight.
	/// </summary>
	private void EndColumn()
	{
		ColumnLevels[Position] = Math.Max(-ColumnRange[0], ColumnRange[1]);
		DataBytes[Position] = (byte)Math.Min(BitmapHeight, ColumnLevels[Position] * BitmapHeight);
		ColumnRange[0] = 0f;
		ColumnRange[1] = 0f;
		Position++;
		Progress = Position * 100 / ColumnLevels.Length;
	}

	/// <summary>
	/// Reads a RIFF header up to the data chunk and sets TotalFrames to its frames; false when the
	/// file is no RIFF file, which is then taken for MP3.
	/// </summary>
	private bool ReadWaveHeader(BinaryReader reader, out int channels, out int width)
	{
		channels = 0;
		width = 0;
		if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
		{
			return false;
		}
		// The RIFF size and "WAVE".
		reader.ReadBytes(8);
		while (true)
		{
			string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
			uint size = reader.ReadUInt32();
			if (id == "data")
			{
				TotalFrames = size / (ulong)(channels * width);
				return true;
			}
			if (id == "fmt ")
			{
				if (reader.ReadInt16() != 1)
				{
					throw new InvalidDataException("Not a PCM WAV file.");
				}
				channels = reader.ReadInt16();
				// Sample rate, byte rate and block align.
				reader.ReadBytes(10);
				width = reader.ReadInt16() / 8;
				size -= 16;
			}
			reader.ReadBytes((int)(size + (size & 1)));
		}
	}

	/// <summary>
	/// Reads at most chunk.Length of the left samples, width bytes each, into chunk as -1..1;
	/// returns how many it read.
	/// </summary>
	private static int ReadWaveSamples(BinaryReader reader, int width, float[] chunk, long left)
	{
		byte[] bytes = reader.ReadBytes((int)Math.Min(chunk.Length, left) * width);
		int count = bytes.Length / width;
		for (int i = 0; i < count; i++)
		{
			int value = 0;
			for (int b = 0; b < width; b++)
			{
				value |= bytes[i * width + b] << (8 * b);
			}
			// 8-bit samples are unsigned; wider ones are signed, so they are shifted to the top first.
			chunk[i] = (width == 1) ? ((value - 128) / 128f) : ((value << (32 - 8 * width)) / 2147483648f);
		}
		return count;
	}
}
