using System;

/// <summary>
/// Turns a playback time in ms into a sample position at a fixed sample rate.
/// </summary>
public class SampleCounter
{
    private uint m_sampleRate;

    public SampleCounter(uint sampleRate)
    {
        m_sampleRate = sampleRate;
    }

    /// <summary>
    /// The sample position of a time; for example 8000 ms at 44100 Hz is 352800.
    /// </summary>
    public long ToSamples(long ms)
    {
        return ms * m_sampleRate / 1000;
    }
}
