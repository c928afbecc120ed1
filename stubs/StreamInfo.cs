// Stand-in for the audio engine and output device, which cannot be had here: what the engine
// reports of the opened stream, read from the file's WAV or MP3 header.
using System;

public class StreamInfo
{
    // 1 = WAVE, 2 = MP3, 0 = no stream open.
    public int Format;
    // In kbps; for a VBR MP3 the first frame's.
    public int Bitrate;
    // In Hz; 0 = no stream open.
    public int SampleRate;
    // The end of the stream in ms.
    public int Length;
    public bool IsMono;
    public bool IsVbr;
}
