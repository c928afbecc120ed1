/*
 * Hosts a PlayerPanel on a shown Form and drives it as a user would, calling its private mouse
 * handlers through reflection with short generated WAV files. It then reads its private labels and
 * player engine back the same way, and pumping window messages lets the panel's timers advance
 * playback. The tests cover loading and tag display; play, pause and stop; what happens at a
 * track's end in each play mode; clamped seeking; tap tempo and locking a BPM; and setting,
 * drawing and clearing 16-beat break ranges.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class PlayerPanelTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "p004-" + Guid.NewGuid().ToString("N"));
    private readonly Form form = new Form { ClientSize = new Size(640, 226) };
    private readonly PlayerPanel panel = new PlayerPanel { Size = new Size(640, 226) };

    public PlayerPanelTests()
    {
        Directory.CreateDirectory(dir);
        form.Controls.Add(panel);
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(dir, true);
    }

    // A silent 16-bit mono WAV at 8 kHz (the panel counts break points at 44.1 kHz whatever the rate).
    private ContentInfo Wav(string name, int ms, int bpm = -1)
    {
        // 8000 samples a second of 2 bytes each is 16000 bytes, or 16 per millisecond, so 3000 ms
        // makes a 48000-byte data chunk.
        int size = 16 * ms;
        var w = new BinaryWriter(File.Create(Path.Combine(dir, name)));
        // The RIFF size counts everything after its own 8 bytes: 36 more header bytes plus the
        // data.
        w.Write("RIFF".ToCharArray()); w.Write(36 + size); w.Write("WAVEfmt ".ToCharArray());
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
        w.Write("data".ToCharArray()); w.Write(size); w.Write(new byte[size]);
        w.Close();
        return new ContentInfo("", name) { Bpm = bpm };
    }

    private object Get(string field)
    {
        return typeof(PlayerPanel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
    }

    private string Time()
    {
        return ((Label)Get("label_currentTime_min")).Text + ":" + ((Label)Get("label_currentTime_sec")).Text + ":" + ((Label)Get("label_currentTime_frame")).Text;
    }

    private int Position()
    {
        object engine = Get("m_player");
        // GetPosition is found on the engine's runtime type; the seek test shows that it counts
        // milliseconds.
        return (int)engine.GetType().GetMethod("GetPosition").Invoke(engine, null);
    }

    // A left press and release in the middle of the panel's label, through its own handlers.
    private void Press(string label, string handler, int x = 5)
    {
        object sender = Get(label);
        foreach (string phase in new[] { "MouseDown", "MouseUp" })
        {
            typeof(PlayerPanel).GetMethod(handler + "_" + phase, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { sender, new MouseEventArgs(MouseButtons.Left, 1, x, 4, 0) });
        }
    }

    private static void Pump(int ms)
    {
        // DoEvents lets the form's timers and queued messages run while the test waits.
        for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
            Application.DoEvents();
    }

    [Fact]
    public void LoadedTrackPlaysPausesAndStops()
    {
        panel.LoadTrack(dir, new ContentInfo("", "missing.wav"), 1, "LIST");
        // A missing file leaves the engine not ready without throwing.
        Assert.False(panel.IsEngineReady());

        int stops = 0;
        panel.StopButton.Click += (s, e) => stops++;
        ContentInfo track = Wav("a.wav", 3000);
        using (var file = new FileStream(Path.Combine(dir, "a.wav"), FileMode.Append))
        {
            // An ID3v1 tag in the last 128 bytes: title at 3, album at 63.
            var tag = new byte[128];
            Encoding.ASCII.GetBytes("TAGNight Drive").CopyTo(tag, 0);
            Encoding.ASCII.GetBytes("Mixes").CopyTo(tag, 63);
            file.Write(tag, 0, 128);
        }
        panel.LoadTrack(dir, track, 7, "LIST");
        Assert.True(panel.IsEngineReady());
        Assert.Equal("Night Drive", ((Label)Get("label_title_value")).Text);
        Assert.Equal("Mixes", ((Label)Get("label_album_value")).Text);
        Assert.Equal("LIST", ((Label)Get("label_playList_value")).Text);
        // The list index is shown as two digits, so 7 becomes "07".
        Assert.Equal("07", ((Label)Get("label_currentIndex_value")).Text);
        Assert.Equal("44.1", ((Label)Get("label_sampleRate_value")).Text);
        // 150 is over the limit, so the volume is clamped and 100 is returned.
        Assert.Equal(100, panel.SetVolume(150));

        Press("label_play", "Label_Play");
        Pump(400);
        Assert.Equal(1, panel.GetEngineStatus());
        // Playing fills the track's WaveData with 320 bytes, the waveform that the break strip
        // paints.
        Assert.Equal(320, track.WaveData.Length);
        // A second press pauses, and the time stays fixed over the next 300 ms.
        Press("label_play", "Label_Play");
        Pump(100);
        string paused = Time();
        Assert.NotEqual("00:00:00", paused);
        Pump(300);
        Assert.Equal(paused, Time());

        Press("label_stop", "Label_Stop");
        Assert.Equal("00:00:00", Time());
        Assert.Equal(0, panel.GetEngineStatus());
        // Stopping also raises the StopButton's Click event, exactly once.
        Assert.Equal(1, stops);
    }

    [Theory]
    [InlineData(Switch.Off)]
    [InlineData(Switch.On)]
    public void TrackEndStopsOrMovesToTheNext(Switch mode)
    {
        int stops = 0;
        panel.StopButton.Click += (s, e) => stops++;
        ContentInfo next = Wav("b.wav", 3000);
        panel.ForwardButton.Click += (s, e) => panel.LoadTrack(dir, next, 2, "LIST");
        panel.SetPlayMode(mode);
        panel.LoadTrack(dir, Wav("a.wav", 300), 1, "LIST");

        Press("label_play", "Label_Play");
        Pump(800);
        // With mode Off, the 300 ms track ends within 800 ms, stops and resets the time. With mode
        // On, the panel clicks Forward, whose handler here loads b.wav as entry 2, and it keeps
        // playing.
        if (mode == Switch.Off)
        {
            Assert.Equal(1, stops);
            Assert.Equal(0, panel.GetEngineStatus());
            Assert.Equal("00:00:00", Time());
        }
        else
        {
            Assert.Equal(0, stops);
            Assert.Equal("02", ((Label)Get("label_currentIndex_value")).Text);
            Assert.Equal(1, panel.GetEngineStatus());
        }
    }

    [Fact]
    public void SeekIsClampedToTheTrack()
    {
        panel.LoadTrack(dir, Wav("a.wav", 2000), 1, "LIST");
        Press("label_play", "Label_Play");
        // Play and then play again leaves the track paused, so positions stay put while the seeks
        // are checked.
        Press("label_play", "Label_Play");

        // x = 237 lands at the middle of the 2000 ms track, about 1000 ms; x = -40 clamps to 0 and
        // x = 600 clamps to the end.
        Press("label_track", "label_track", 237);
        Assert.InRange(Position(), 999, 1000);
        Press("label_track", "label_track", -40);
        Assert.Equal(0, Position());
        Press("label_track", "label_track", 600);
        Assert.InRange(Position(), 1999, 2000);
    }

    private void Tap(int ms)
    {
        for (int tap = 0; tap < 4; tap++)
        {
            Thread.Sleep(ms);
            panel.OnTapMouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }
    }

    [Fact]
    public void TapThenLockKeepsTheBpmInTheTrack()
    {
        panel.LoadTrack(dir, Wav("a.wav", 1000), 1, "LIST");
        Tap(250);
        // Four taps 250 ms apart give three gaps of 250 ms, and 60000 / 250 = 240 BPM; the range
        // allows for timer jitter.
        Assert.InRange(panel.ReadBpmInput(), 200, 245);

        // The next track starts a new tap run.
        ContentInfo track = Wav("b.wav", 1000);
        panel.LoadTrack(dir, track, 2, "LIST");
        // Loading the track reset the tap reading to 0.
        Assert.Equal(0d, panel.ReadBpmInput());
        Tap(400);
        // Under Mono, Environment.TickCount moves in 4 ms steps, so a 400 ms gap can read 396 ms (151.5).
        Assert.InRange(panel.ReadBpmInput(), 135, 152);

        ((MaskedTextBox)Get("maskedTextBox_bpm_value")).Text = "128.0";
        int locks = 0;
        panel.LockButton.Click += (s, e) => locks++;
        Press("label_lock", "Label_Lock");
        // Lock stores the typed 128.0 on the track in tenths, as 1280, and ReadBpmInt gives the
        // whole part, 128.
        Assert.Equal(1280, track.Bpm);
        Assert.Equal(128, panel.ReadBpmInt());
        Assert.Equal(1, locks);
    }

    [Fact]
    public void SixteenBeatBreakIsSetShownAndCleared()
    {
        // 120.0 BPM: 16 beats are 8 s, at 44.1 kHz 352800 samples.
        ContentInfo track = Wav("a.wav", 10000, 1200);
        track.WaveData = new byte[320];
        for (int i = 0; i < 320; i++) track.WaveData[i] = 14;
        panel.LoadTrack(dir, track, 1, "LIST");

        Press("label_break16", "Label_Break16");
        // With no position yet, the range starts at sample 0 and ends 352800 samples on.
        Assert.Equal(0L, track.GetBreakPoint(0));
        Assert.Equal(352800L, track.GetBreakPoint(1));

        var strip = new Bitmap(475, 42);
        using (Graphics g = Graphics.FromImage(strip))
            typeof(PlayerPanel).GetMethod("picture_wavedata_Paint", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { Get("picture_wavedata"), new PaintEventArgs(g, new Rectangle(0, 0, 475, 42)) });
        // 8 s of the 10 s track is 0.8 × 475 = 380 pixels of the strip, so x = 200 is inside the
        // range and painted lime, while x = 450 is past it.
        Assert.Equal(Color.Lime.ToArgb(), strip.GetPixel(200, 30).ToArgb());
        Assert.NotEqual(Color.Lime.ToArgb(), strip.GetPixel(450, 30).ToArgb());

        // At 5 s the range would end at 13 s: it stops at the track's end.
        Press("label_play", "Label_Play");
        Press("label_play", "Label_Play");
        Press("label_track", "label_track", 237);
        Press("label_break16", "Label_Break16");
        // The start is the position in samples, milliseconds × 44.1; the end is the track's 10 s,
        // 10 × 44100 = 441000 samples.
        Assert.Equal(Position() * 441L / 10, track.GetBreakPoint(0));
        Assert.Equal(441000L, track.GetBreakPoint(1));

        Press("label_breakClear", "Label_BreakClear");
        Assert.Equal(-1L, track.GetBreakPoint(0));
        Assert.Equal(-1L, track.GetBreakPoint(1));
    }

    /// <summary>
    /// BPM is held in tenths: 600 to 5999 (60.0 to 599.9) allow a break, 599 and 6000 do not, and
    /// without a waveform no break is set even at 120.0.
    /// </summary>
    [Theory]
    [InlineData(599, true, false)]
    [InlineData(600, true, true)]
    [InlineData(5999, true, true)]
    [InlineData(6000, true, false)]
    [InlineData(1200, false, false)]
    public void BreakNeedsABpmInRangeAndTheWaveform(int bpm, bool waveform, bool set)
    {
        ContentInfo track = Wav("a.wav", 1000, bpm);
        track.WaveData = waveform ? new byte[320] : null;
        panel.LoadTrack(dir, track, 1, "LIST");
        Press("label_break16", "Label_Break16");
        Assert.Equal(set, track.GetBreakPoint(1) > 0);
    }
}
