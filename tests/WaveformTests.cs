/*
 * Checks that the workers turn an audio file into 320 column heights and that BitmapRenderer draws
 * those heights into a 320 by 14 strip. xUnit builds a new instance for each test, so each test
 * gets its own temporary directory, which the constructor creates and Dispose removes. WriteWave
 * writes synthetic WAV files into that directory. RunToEnd starts a worker, waits for it and then
 * reads its bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

public class WaveformTests : IDisposable
{
    /// <summary>
    /// The Guid keeps this directory apart from those of other tests that run at the same time.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "waveform-" + Guid.NewGuid().ToString("N"));

    public WaveformTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        // The recursive flag also deletes the files WriteWave wrote, since Delete throws on a
        // non-empty directory.
        Directory.Delete(dir, true);
    }

    // A 16-bit stereo PCM WAV of a 440 Hz tone at 44.1 kHz, quiet in its first half and loud in its second.
    private string WriteWave(string name, int seconds, double quiet, double loud)
    {
        string path = Path.Combine(dir, name);
        int frames = 44100 * seconds;
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            // Each frame is 4 bytes: two channels of two bytes each. So two seconds, or 88200
            // frames, give a RIFF size of 36 + 352800 = 352836.
            w.Write(36 + frames * 4);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            // This is the PCM format chunk: 16 bytes, format 1, 2 channels, a byte rate of 176400
            // and a block align of 4.
            w.Write(16);
            w.Write((short)1);
            w.Write((short)2);
            w.Write(44100);
            w.Write(44100 * 4);
            w.Write((short)4);
            w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(frames * 4);
            for (int i = 0; i < frames; i++)
            {
                // Frames in the first half use the quiet amplitude. With quiet at 0.05, samples
                // peak near 1638.
                short s = (short)((i < frames / 2 ? quiet : loud) * 32767 * Math.Sin(2 * Math.PI * 440 * i / 44100));
                w.Write(s);
                w.Write(s);
            }
        }
        return path;
    }

    private static byte[] RunToEnd(ThreadedWorker worker, string path)
    {
        // GetDataBytes is read only after WaitForWorker, so the run has ended.
        Assert.True(worker.StartWorker(path));
        worker.WaitForWorker();
        return worker.GetDataBytes();
    }

    [Fact]
    public void QuietAndLoudHalvesGiveLowAndHighColumnsDrawnInTwoColours()
    {
        byte[] data;
        using (var worker = new TimedWorker(false, 0, 0))
        {
            data = RunToEnd(worker, WriteWave("halves.wav", 2, 0.05, 0.8));
            Assert.Null(worker.GetErrorMessage());
        }
        // Two seconds give 320 columns, with the quiet second in the first 160 and the loud second
        // in the rest.
        Assert.Equal(320, data.Length);
        Assert.True(data.Take(160).Max() <= 1);
        Assert.True(data.Skip(160).Min() >= 10);

        using (var renderer = new BitmapRenderer())
        {
            Assert.Equal(0, renderer.RenderWaveform(data, 200, 239, Color.Lime.ToArgb()));
            Bitmap strip = renderer.GetBitmap();
            Assert.Equal(new Size(320, 14), strip.Size);
            // Column 220 lies within 200–239 and is lime, while column 300 is filled opaque in
            // another colour.
            Assert.Equal(Color.Lime.ToArgb(), strip.GetPixel(220, 13).ToArgb());
            Color outside = strip.GetPixel(300, 13);
            Assert.Equal(255, outside.A);
            Assert.NotEqual(Color.Lime.ToArgb(), outside.ToArgb());
            // Columns leave the rows above their height transparent, and quiet column 50 leaves
            // even row 13 empty.
            Assert.Equal(0, strip.GetPixel(300, 0).A);
            Assert.Equal(0, strip.GetPixel(50, 13).A);
            // Drawn again, the renderer releases the strip it held before.
            Assert.Equal(0, renderer.RenderWaveform(data));
            // Reading Width on a disposed Bitmap throws ArgumentException, which shows the first
            // strip was released.
            Assert.Throws<ArgumentException>(() => strip.Width);
        }
    }

    [Fact]
    public void AnMp3IsDecodedIntoColumns()
    {
        // Waveform.mp3: one second of a 440 Hz tone, quiet then loud, 16 kHz mono at 16 kbit/s; the
        // decoder adds some silence at both ends.
        using (var worker = new ApiWorker())
        {
            byte[] data = RunToEnd(worker, Path.Combine(SourceDir(), "Waveform.mp3"));
            Assert.Null(worker.GetErrorMessage());
            Assert.True(data.Take(150).Max() <= 1);
            Assert.True(data.Skip(180).Take(130).Min() >= 9);
        }
    }

    /// <summary>
    /// CallerFilePath supplies this source file's path, so the MP3 is found beside it.
    /// </summary>
    private static string SourceDir([CallerFilePath] string file = "")
    {
        return Path.GetDirectoryName(file);
    }

    [Fact]
    public void StopWorkerEndsARunEarly()
    {
        string path = WriteWave("long.wav", 30, 0.8, 0.8);
        using (var worker = new ApiWorker())
        {
            Assert.True(worker.StartWorker(path));
            // After StopWorker returns, the worker has stopped, and the last column of the
            // 30-second file is still 0.
            worker.StopWorker();
            Assert.False(worker.IsWorkerRunning());
            Assert.Equal(0, worker.GetDataBytes()[319]);
            Assert.Null(worker.GetErrorMessage());
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AMissingFileOrASpentBudgetLeavesAMessage(bool overBudget)
    {
        // The timed worker may read 1000 frames of the two seconds; the loud half is never reached.
        using (ThreadedWorker worker = overBudget ? (ThreadedWorker)new TimedWorker(true, uint.MaxValue, 1000) : new ApiWorker())
        {
            // Nothing ever creates missing.wav, so the worker must report the path.
            string path = overBudget ? WriteWave("halves.wav", 2, 0.8, 0.8) : Path.Combine(dir, "missing.wav");
            byte[] data = RunToEnd(worker, path);
            Assert.False(string.IsNullOrEmpty(worker.GetErrorMessage()));
            Assert.Contains(overBudget ? "limit" : "missing.wav", worker.GetErrorMessage());
            // In both cases the failed run leaves the last column at 0.
            Assert.Equal(0, data[319]);
        }
    }
}
