/*
 * Round-trips ID3 tags through real files: a tag rendered by ID3Tag is read back field by field,
 * and an ID3v1 block at the end of a file is parsed. Hand-built v2.2, v2.3 and v2.4 tags test each
 * version's frame header layout and text encodings, and files without a tag are refused. Each file
 * goes into a per-instance temporary folder that Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class Id3TagTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "id3-" + Guid.NewGuid().ToString("N"));

    public Id3TagTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    string WriteFile(params byte[][] parts)
    {
        string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".mp3");
        File.WriteAllBytes(path, parts.SelectMany(p => p).ToArray());
        return path;
    }

    static readonly byte[] Audio = { 0xFF, 0xFB, 0x90, 0x00, 1, 2, 3, 4 };

    [Fact]
    public void FieldsAndApplicationFramesSurviveRenderAndLoad()
    {
        ID3Tag tag = new ID3Tag();
        tag.Reset(2, 3, 0);
        tag.SetFrameText(FrameId.Title, "Night Drive");
        tag.SetFrameText(FrameId.Album, "Mixes");
        tag.SetFrameText(FrameId.Bpm, "128");
        tag.SetFrameText(FrameId.Cue, "44100");
        tag.SetFrameText(FrameId.Artist, "x");
        tag.SetFrameEncoding(FrameId.Artist, 1);
        // The encoding is switched to 1 between the two sets, so "Zoë" is stored as UTF-16 and
        // read back with Encoding.Unicode.
        tag.SetFrameText(FrameId.Artist, "Zoë");
        byte[] wave = { 0, 7, 0, 255, 12 };
        ByteString waveBuffer = new ByteString();
        waveBuffer.AssignBytes(wave, 0);
        tag.SetFrameValue(FrameId.WaveData, waveBuffer);
        byte[] rendered = tag.Render();
        string path = WriteFile(rendered, Audio);

        ID3Tag back = new ID3Tag(path);
        Assert.Equal("Night Drive", back.GetFrameText(FrameId.Title).ToText());
        Assert.Equal("Mixes", back.GetFrameText(FrameId.Album).ToText());
        Assert.Equal("128", back.GetFrameValue(FrameId.Bpm).ToText());
        Assert.Equal("44100", back.GetFrameText(FrameId.Cue).ToText());
        Assert.Equal("Zoë", back.GetFrameText(FrameId.Artist, Encoding.Unicode).ToText());
        // Only the written length is compared, so bytes after it are allowed.
        Assert.Equal(wave, back.GetFrameValue(FrameId.WaveData).GetBytes().Take(wave.Length));
        using(BinaryReader br = new BinaryReader(File.OpenRead(path)))
        {
            long audioStart = 0;
            // FindId3v2Tag moves audioStart just past the tag, which must equal the rendered
            // length.
            Assert.True(ID3Tag.FindId3v2Tag(br, ref audioStart));
            Assert.Equal(rendered.Length, audioStart);
        }
    }

    [Fact]
    public void AnId3v1TagIsReadFromTheLast128Bytes()
    {
        // ID3v1 layout: "TAG" at 0, the title at 3, the artist at 33 and the year at 93.
        byte[] v1 = new byte[128];
        Encoding.ASCII.GetBytes("TAGOld Song").CopyTo(v1, 0);
        Encoding.ASCII.GetBytes("Old Artist").CopyTo(v1, 33);
        Encoding.ASCII.GetBytes("1999").CopyTo(v1, 93);
        v1[126] = 5;    // v1.1 track
        v1[127] = 17;   // genre
        ID3Tag tag = new ID3Tag(WriteFile(Audio, v1));
        // GetMajorVersion reports 1 for a file holding only this block.
        Assert.Equal(1, tag.GetMajorVersion());
        Assert.Equal("Old Song", tag.GetFrameText(FrameId.Title).ToText());
        Assert.Equal("Old Artist", tag.GetFrameText(FrameId.Artist).ToText());
        Assert.Equal("1999", tag.GetFrameText(FrameId.Year).ToText());
        Assert.Equal(5, tag.GetFrameValue(FrameId.Track).GetBytes()[0]);
        Assert.Equal(17, tag.GetFrameValue(FrameId.Genre).GetBytes()[0]);
    }

    // A hand-built tag per version: a 300-byte title frame, so v2.3's plain and v2.4's synchsafe frame
    // sizes differ, then the track, the year (TDRC, read as RecordingTime, in v2.4), and the artist and
    // album in UTF-16 with the marks FF FE and FE FF.
    [Theory]
    [InlineData(2, "TT2", "TRK", "TYE")]
    [InlineData(3, "TIT2", "TRCK", "TYER")]
    [InlineData(4, "TIT2", "TRCK", "TDRC")]
    public void EachVersionReadsItsFrameHeaders(byte revision, string titleId, string trackId, string yearId)
    {
        // 299 characters plus the encoding byte make a 300-byte frame body; 300 needs nine bits,
        // so v2.3 writes 00 00 01 2C and v2.4 writes 00 00 02 2C.
        string title = new string('t', 299);
        // The 20 zero bytes at the end are padding inside the tag size.
        byte[] frames = new[] { Frame(revision, titleId, title), Frame(revision, trackId, "7/12"),
            Frame(revision, yearId, "2004"),
            Frame(revision, revision == 2 ? "TP1" : "TPE1", 1, new byte[] { 0xFF, 0xFE }.Concat(Encoding.Unicode.GetBytes("Zoë")).ToArray()),
            Frame(revision, revision == 2 ? "TAL" : "TALB", 1, new byte[] { 0xFE, 0xFF }.Concat(Encoding.BigEndianUnicode.GetBytes("Café")).ToArray()),
            new byte[20] }.SelectMany(p => p).ToArray();
        int n = frames.Length;
        // Tag header: "ID3", the major version, a zero minor byte, flags 0x20, then the tag size
        // in four 7-bit groups.
        byte[] header = { (byte)'I', (byte)'D', (byte)'3', revision, 0, 0x20,
            (byte)(n >> 21 & 0x7f), (byte)(n >> 14 & 0x7f), (byte)(n >> 7 & 0x7f), (byte)(n & 0x7f) };

        ID3Tag tag = new ID3Tag(WriteFile(header, frames, Audio));
        Assert.Equal(revision, tag.GetRevision());
        Assert.Equal(0x20, tag.GetFlags());
        Assert.Equal(title, tag.GetFrameText(FrameId.Title).ToText());
        Assert.Equal("7/12", tag.GetFrameText(FrameId.Track).ToText());
        Assert.Equal("2004", tag.GetFrameText(revision == 4 ? FrameId.RecordingTime : FrameId.Year).ToText());
        // The BOM sets the byte order (FF FE little-endian, FE FF big-endian), and both read back
        // as the same text under Encoding.Unicode.
        Assert.Equal("Zoë", tag.GetFrameText(FrameId.Artist, Encoding.Unicode).ToText());
        Assert.Equal("Café", tag.GetFrameText(FrameId.Album, Encoding.Unicode).ToText());
    }

    static byte[] Frame(int revision, string id, string text)
    {
        return Frame(revision, id, 0, Encoding.ASCII.GetBytes(text));
    }

    /// <summary>
    /// Builds one frame: the id, then the size, then the encoding byte and the body, where the size
    /// counts the encoding byte. v2.2 uses a 3-byte size and no flags, v2.3 a 4-byte plain size and
    /// v2.4 a synchsafe one, each of the last two followed by two zero flag bytes.
    /// </summary>
    static byte[] Frame(int revision, string id, byte encoding, byte[] body)
    {
        int size = body.Length + 1;
        byte[] sizeBytes = revision == 2 ? new[] { (byte)(size >> 16), (byte)(size >> 8), (byte)size }
            : revision == 3 ? new[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size, (byte)0, (byte)0 }
            : new[] { (byte)(size >> 21 & 0x7f), (byte)(size >> 14 & 0x7f), (byte)(size >> 7 & 0x7f), (byte)(size & 0x7f), (byte)0, (byte)0 };
        return Encoding.ASCII.GetBytes(id).Concat(sizeBytes).Concat(new byte[] { encoding }).Concat(body).ToArray();
    }

    [Theory]
    [InlineData(5)]
    [InlineData(300)]
    public void AFileWithoutATagIsRefused(int length)
    {
        // 5 bytes hold no header at all; 300 zero bytes are long enough for a v2 header or a v1
        // block but start with neither marker.
        Assert.False(new ID3Tag().LoadFile(WriteFile(new byte[length])));
    }
}
