using System;
using System.Text;

// =============================================================
// ID3 TAG フレーム１つ分
//
// Data holds the frame body after the text encoding byte (and after the SubId of an application
// frame); RenderFrame puts the header, the encoding byte and the SubId back in front of it.
public class TagFrame
{
    public FrameId Kind { get; set; }
    public byte[] Id { get; set; }
    public byte[] SubId { get; set; }
    public byte[] Data { get; set; }
    public byte TextEncoding { get; set; }
    public byte Flags1 { get; set; }
    public byte Flags2 { get; set; }
    public uint Index { get; set; }
    // The frame's offset in the tag's frame area, when read from a file.
    public uint Position { get; set; }
    public uint Reserved { get; set; }
    public byte[] SizeBytes { get; set; }

    public TagFrame()
    {
    }

    public TagFrame(FrameId kind, byte[] id, byte[] data)
    {
        this.Kind = kind;
        this.Id = id;
        this.Data = data;
    }

    // The text is stored with encoding 0 (ISO-8859-1).
    public TagFrame(FrameId kind, byte[] id, string text)
    {
        this.Kind = kind;
        this.Id = id;
        this.Data = GetEncoding(this).GetBytes(text);
    }

    //------------------------------------------------------
    // ID3v2 のテキストエンコーディング番号に当たる Encoding を返す
    //  0 ISO-8859-1, 1 UTF-16 with BOM, 2 UTF-16BE, 3 UTF-8
    //
    public static Encoding GetEncoding(TagFrame frame)
    {
        switch(frame.TextEncoding)
        {
        case 1:
            return Encoding.Unicode;
        case 2:
            return Encoding.BigEndianUnicode;
        case 3:
            return Encoding.UTF8;
        default:
            return Encoding.GetEncoding(28591);
        }
    }
}
