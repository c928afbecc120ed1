// Stand-in for the audio engine and output device, which cannot be had here. It opens the file
// and reads its stream info from the WAV or MP3 header; playing is a silent clock that runs from
// the sought position to the end of the stream.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

public class PlaybackEngine : IDisposable
{
    // GetStatus: 0 stopped, 1 playing, 2 paused, 3 played to the end.
    private const int STATUS_STOPPED = 0;
    private const int STATUS_PLAYING = 1;
    private const int STATUS_PAUSED = 2;
    private const int STATUS_END = 3;

    private static readonly int[] Mp3Bitrates1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
    private static readonly int[] Mp3Bitrates2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
    private static readonly int[] Mp3SampleRates = { 44100, 48000, 32000 };

    private StreamInfo m_info = new StreamInfo();
    private bool m_open;
    private bool m_playing;
    private bool m_paused;
    private int m_startMs;
    private readonly Stopwatch m_clock = new Stopwatch();
    private int m_volume;
    private bool m_mute;

    /// <summary>
    /// Opens a WAV or MP3 (Layer III) file and reads its stream info; false when the header is
    /// neither.
    /// </summary>
    public bool Open(string path)
    {
        Stop();
        byte[] data = File.ReadAllBytes(path);
        StreamInfo info = ReadWaveHeader(data) ?? ReadMp3Header(data);
        m_open = info != null;
        m_info = info ?? new StreamInfo();
        return m_open;
    }

    public bool IsReady()
    {
        return m_open;
    }

    public void Play()
    {
        if (m_open)
        {
            m_playing = true;
            m_paused = false;
            m_clock.Start();
        }
    }

    public void Pause()
    {
        if (m_playing)
        {
            m_paused = true;
            m_clock.Stop();
        }
    }

    public void Stop()
    {
        m_playing = false;
        m_paused = false;
        m_clock.Reset();
        m_startMs = 0;
    }

    public int GetStatus()
    {
        if (!m_playing)
        {
            return STATUS_STOPPED;
        }
        if (GetPosition() >= m_info.Length)
        {
            return STATUS_END;
        }
        return m_paused ? STATUS_PAUSED : STATUS_PLAYING;
    }

    /// <summary>
    /// The play position in ms; the clock stops at the end of the stream.
    /// </summary>
    public int GetPosition()
    {
        return (int)Math.Min(m_startMs + m_clock.ElapsedMilliseconds, m_info.Length);
    }

    /// <summary>
    /// Moves the play position; a position outside the stream is refused.
    /// </summary>
    public bool Seek(int ms)
    {
        if (!m_open || ms < 0 || ms > m_info.Length)
        {
            return false;
        }
        m_startMs = ms;
        if (m_clock.IsRunning)
        {
            m_clock.Restart();
        }
        else
        {
            m_clock.Reset();
        }
        return true;
    }

    public int GetLength()
    {
        return m_info.Length;
    }

    public StreamInfo GetStreamInfo()
    {
        return m_info;
    }

    /// <summary>
    /// Sets the output volume (0 to 100) and returns it.
    /// </summary>
    public int SetVolume(int volume)
    {
        m_volume = volume;
        return m_volume;
    }

    public void SetMute(bool mute)
    {
        m_mute = mute;
    }

    public void Dispose()
    {
        Stop();
        m_open = false;
    }

    private static StreamInfo ReadWaveHeader(byte[] data)
    {
        if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
        {
            return null;
        }
        StreamInfo info = new StreamInfo();
        info.Format = 1;
        int byteRate = 0;
        for (int pos = 12; pos + 8 <= data.Length; )
        {
            string id = Encoding.ASCII.GetString(data, pos, 4);
            int size = BitConverter.ToInt32(data, pos + 4);
            if (id == "fmt ")
            {
                info.IsMono = BitConverter.ToInt16(data, pos + 10) == 1;
                info.SampleRate = BitConverter.ToInt32(data, pos + 12);
                byteRate = BitConverter.ToInt32(data, pos + 16);
                info.Bitrate = byteRate * 8 / 1000;
            }
            else if (id == "data" && byteRate > 0)
            {
                info.Length = (int)((long)size * 1000 / byteRate);
                return info;
            }
            pos += 8 + size + (size & 1);
        }
        return null;
    }

    private static StreamInfo ReadMp3Header(byte[] data)
    {
        // The audio starts after the ID3v2 tags, if any, and ends before an ID3v1 tag.
        long start = 0;
        bool tagV1;
        using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
        {
            ID3Tag.FindId3v2Tag(reader, ref start);
            tagV1 = ID3Tag.HasTagV1(reader);
        }
        for (int pos = (int)start; pos + 4 <= data.Length; pos++)
        {
            int version = (data[pos + 1] >> 3) & 3;
            int bitrateIndex = data[pos + 2] >> 4;
            int rateIndex = (data[pos + 2] >> 2) & 3;
            // A Layer III frame header: 11 sync bits, a known version, a bitrate and a sample rate.
            if (data[pos] != 0xFF || (data[pos + 1] & 0xE6) != 0xE2 || version == 1 || bitrateIndex == 0 || bitrateIndex == 15 || rateIndex == 3)
            {
                continue;
            }
            StreamInfo info = new StreamInfo();
            info.Format = 2;
            info.Bitrate = (version == 3 ? Mp3Bitrates1 : Mp3Bitrates2)[bitrateIndex];
            info.SampleRate = Mp3SampleRates[rateIndex] >> (version == 3 ? 0 : version == 2 ? 1 : 2);
            info.IsMono = (data[pos + 3] >> 6) == 3;
            int samplesPerFrame = version == 3 ? 1152 : 576;
            // A Xing (VBR) or Info (CBR) header follows the side info; a VBRI header sits 32 bytes in.
            int xing = pos + 4 + (version == 3 ? (info.IsMono ? 17 : 32) : (info.IsMono ? 9 : 17));
            long frames = 0;
            if (xing + 12 <= data.Length && (Tag(data, xing) == "Xing" || Tag(data, xing) == "Info"))
            {
                info.IsVbr = Tag(data, xing) == "Xing";
                if ((data[xing + 7] & 1) != 0)
                {
                    frames = ByteOrder.Swap(BitConverter.ToUInt32(data, xing + 8));
                }
            }
            else if (pos + 36 + 18 <= data.Length && Tag(data, pos + 36) == "VBRI")
            {
                info.IsVbr = true;
                frames = ByteOrder.Swap(BitConverter.ToUInt32(data, pos + 36 + 14));
            }
            if (frames > 0)
            {
                info.Length = (int)(frames * samplesPerFrame * 1000 / info.SampleRate);
            }
            else
            {
                int end = tagV1 ? data.Length - 128 : data.Length;
                info.Length = (int)((long)(end - pos) * 8 / info.Bitrate);
            }
            return info;
        }
        return null;
    }

    private static string Tag(byte[] data, int pos)
    {
        return Encoding.ASCII.GetString(data, pos, 4);
    }
}
