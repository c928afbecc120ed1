/*
 * Reads ID3 tags from a file or an open reader into a list of frames, lets callers read and change
 * frame contents by FrameId, and renders the list back into ID3v2 bytes. TagFrameCollection holds
 * the frames together with the version, revision and flags that decide which frame-id spelling is
 * used and how each frame header is laid out. ID3Tag owns one collection in its frames field, and
 * every tag read or Reset call replaces it. Loading tries an ID3v2 header at the start of the
 * stream first, then an ID3v1 block in the last 128 bytes. The getters return empty results while
 * frames is null, but Render, GetFrameEncoding, SetFrameEncoding and the version getters
 * dereference it directly, so a load or Reset must come before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

// =============================================================
// ID3 TAG フレームリスト
//
//
public class TagFrameCollection : List<TagFrame>, IDisposable
{
    // ID3 の版数
    //  Version  : 1 - ID3v1, 2 - ID3v2
    //  Revision : 2 - ID3v2.2, 3 - ID3v2.3, 4 - ID3v2.4
    public int Version;
    public int Revision;
    /// <summary>
    /// Header flag byte. ReadTagV2 fills it from the file's header, but Render writes zero flag
    /// bytes without reading it.
    /// </summary>
    public int Flags;
    
    // Constructors/Destructors
    public TagFrameCollection(int v, int sv, int f)
    {
        this.Version = v;
        this.Revision = sv;
        this.Flags = f;
    }

    /// <summary>
    /// Defaults to ID3v2.3 with no flags. That selects the four-character ids in GetFrameIdBytes
    /// and the plain big-endian size field in RenderFrame.
    /// </summary>
    public TagFrameCollection()
    {
        this.Version = 2;
        this.Revision = 3;
        this.Flags = 0x00;
    }

    //------------------------------------------------------
    // フレーム配列から１フレーム分のバイナリ列を取り出す
    //
    //
    //
    //  返り値   NULL バイナリ列は無い
    //          非NULL バイナリ列へのポインタ
    //
    public byte[] RenderFrame(int n)
    {
        // Only the upper bound is checked, so a negative n reaches the List indexer, which throws
        // ArgumentOutOfRangeException.
        if(n >= this.Count)
        {
            return null;
        }
        
        // Get an element frame in the array.
        TagFrame   frame = this[n];
        byte[] data = frame.Data;
        if(data == null)
        {
            return null;
        }
        switch(this.Version)
        {
        // For ID3v1 collections every frame that has data renders as the same zero-filled 128-byte
        // block, and none of its content is copied.
        case 1: // Local defined
            return new byte[128];
        case 2:		// ID3v2
            {
                // The size counts the payload plus the single text-encoding byte written ahead of
                // it.
                uint binary_size = (uint)(data.Length + 1);
                byte[] result;
                {
                    // Frames with a SubId are user-defined frames whose 8-byte sub-id sits between
                    // the encoding byte and the data, so it is counted in the size.
                    binary_size += (uint)(((frame.SubId != null) ? 8 : 0));
                }
                // Plain frames whose data the ByteString reports as empty yield null and are left
                // out of the rendered tag. The using block disposes the wrapper right after the
                // check.
                if(frame.SubId == null)
                {
                    using(ByteString buffer = new ByteString(data))
                    {
                        if(buffer.IsEmpty())
                        {
                            return null;
                        }
                    }
                }

                switch(this.Revision)
                {
                case 2:		// ID3 v2.2
                    // A v2.2 header is 6 bytes: a 3-byte id and a 3-byte plain big-endian size.
                    // For example, binary_size 6 is written as 00 00 06.
                    result = new byte[binary_size + 6];

                    // Exactly 3 id bytes are copied, so Id must hold at least 3 bytes or
                    // Array.Copy throws.
                    System.Array.Copy(frame.Id, 0, result, 0, 3);		// ID
                    result[3] = (byte)(binary_size >> 16);		// サイズ
                    result[4] = (byte)(binary_size >> 8);		// サイズ
                    result[5] = (byte)(binary_size);			// サイズ

                    result[6] = frame.TextEncoding;    // エンコード
                    uint head = 7;
                    byte[]  b1 = frame.SubId;
                    if(null != b1)
                    {
                        // Exactly 8 SubId bytes are copied, which matches the 8 counted in
                        // binary_size. Every string that GetDdjFrameIdBytes returns is 8 ASCII
                        // characters.
                        System.Array.Copy(b1, 0, result, 7, 8);
                        head = 15;
                    }
                    data = frame.Data;
                    if(null != data)
                    {
                        System.Array.Copy(data, 0, result, (int)head, data.Length);
                    }
                    break;
                case 3:		// ID3 v2.3
                case 4:		// ID3 v2.4
                    // A v2.3 or v2.4 header is 10 bytes: a 4-byte id, a 4-byte size and two flag
                    // bytes, followed by the encoding byte at offset 10.
                    result = new byte[binary_size + 10];
                    
                    System.Array.Copy(frame.Id, 0, result, 0, 4);	// ID
                    if(this.Revision == 3)
                    {
                        // 符号無しBIG's FULL SIZE
                        result[4] = (byte)((binary_size >> 24));	// サイズ
                        result[5] = (byte)((binary_size >> 16));	// サイズ
                        result[6] = (byte)((binary_size >> 8));	// サイズ
                        result[7] = (byte)((binary_size));		// サイズ
                    }
                    else
                    {
                        // Synchsafe
                        result[4] = (byte)((binary_size >> 21) & 0x7f);	// サイズ
                        result[5] = (byte)((binary_size >> 14) & 0x7f);	// サイズ
                        result[6] = (byte)((binary_size >> 7) & 0x7f);	// サイズ
                        result[7] = (byte)(binary_size & 0x7f);		// サイズ
                    }

                    result[8] = frame.Flags1;		// Flags1
                    result[9] = frame.Flags2;		// Flags2
                
                    result[10] = frame.TextEncoding;		// エンコード

                    head = 11;
                    b1 = frame.SubId;
                    if(null != b1)
                    {
                        data = frame.Data;
                        // A user-defined frame whose data is empty or a single zero byte is not
                        // emitted.
                        if(data.Length == 0 || (data.Length == 1 && data[0] == 0))
                        {
                            return null;
                        }
                        System.Array.Copy(b1, 0, result, 11, 8);
                        head = 19;
                    }
                    data = frame.Data;
                    if(null != data)
                    {
                        // The payload starts at offset 11, or at 19 when 8 SubId bytes precede it.
                        System.Array.Copy(data, 0, result, (int)head, data.Length);
                    }
                    break;
                default:
                    return null;
                }
                return result;
            }
        default:
            return null;
        }
    }

    /// <summary>
    /// Maps a FrameId to the id bytes for the collection's version and revision, and returns null
    /// for anything the current layout has no case for. SetFrameValue and SetFrameText treat null
    /// as "not a plain frame" and then try the user-defined table. The ID3v1 names match the ids
    /// that ReadTagV1 passes to AddV1Frame.
    /// </summary>
    public byte[] GetFrameIdBytes(FrameId XName)
    {
        switch(this.Version)
        {
        case 1:		// ID3v1
            {
                switch(XName)
                {
                case FrameId.Title:
                    return Encoding.ASCII.GetBytes("NAME");
                case FrameId.Artist:
                    return Encoding.ASCII.GetBytes("ARTIST");
                case FrameId.Album:
                    return Encoding.ASCII.GetBytes("ALBUM");
                case FrameId.Genre:
                    return Encoding.ASCII.GetBytes("GENRE");
                case FrameId.Year:
                    return Encoding.ASCII.GetBytes("YEAR");
                case FrameId.Track:
                    return Encoding.ASCII.GetBytes("TRACK");
                case FrameId.Comment:
                    return Encoding.ASCII.GetBytes("COMMENT");
                }
                return null;
            }
        case 2:		// ID3v2
            switch(this.Revision)
            {
            case 2:		// ID3 v2.2
                {
                    switch(XName)
                    {
                    case FrameId.Title:
                        return Encoding.ASCII.GetBytes("TT2");
                    case FrameId.Artist:
                        return Encoding.ASCII.GetBytes("TP1");
                    case FrameId.Album:
                        return Encoding.ASCII.GetBytes("TAL");
                    case FrameId.Genre:
                        return Encoding.ASCII.GetBytes("TCO");
                    case FrameId.Year:
                        return Encoding.ASCII.GetBytes("TYE");
                    case FrameId.Bpm:
                        return Encoding.ASCII.GetBytes("TBP");
                    case FrameId.Track:
                        return Encoding.ASCII.GetBytes("TRK");
                    case FrameId.Comment:
                        return Encoding.ASCII.GetBytes("COM");
                    case FrameId.PrivateFrame:
                        return Encoding.ASCII.GetBytes("CRA");
                    case FrameId.UserDefine:     // 独自フレーム
                        return Encoding.ASCII.GetBytes("TXX");
                    }
                    return null;
                }
            case 3:		// ID3 v2.3
                {
                    switch(XName)
                    {
                    case FrameId.Title:	// タイトル
                        return Encoding.ASCII.GetBytes("TIT2");
                    case FrameId.Artist:	// アーティスト
                        return Encoding.ASCII.GetBytes("TPE1");
                    case FrameId.Album:	// アルバム
                        return Encoding.ASCII.GetBytes("TALB");
                    case FrameId.Genre:	// ジャンル
                        return Encoding.ASCII.GetBytes("TCON");
                    case FrameId.Year:		// 年
                        return Encoding.ASCII.GetBytes("TYER");
                    case FrameId.Bpm:	// BPM
                        return Encoding.ASCII.GetBytes("TBPM");
                    case FrameId.Track:	// トラック番号
                        return Encoding.ASCII.GetBytes("TRCK");
                    case FrameId.Comment:	// コメント
                        return Encoding.ASCII.GetBytes("COMM");
                    case FrameId.PrivateFrame:
                        return Encoding.ASCII.GetBytes("AENC");
                    case FrameId.UserDefine:     // 独自フレーム
                        return Encoding.ASCII.GetBytes("TXXX");
                    }
                    return null;
                }
            case 4:		// ID3 v2.4
                {
                    switch(XName)
                    {
                    case FrameId.Title:	// タイトル
                        return Encoding.ASCII.GetBytes("TIT2");
                    case FrameId.Artist:	// アーティスト
                        return Encoding.ASCII.GetBytes("TPE1");
                    case FrameId.Album:	// アルバム
                        return Encoding.ASCII.GetBytes("TALB");
                    case FrameId.Genre:	// ジャンル
                        return Encoding.ASCII.GetBytes("TCON");
                    // Under v2.4 only RecordingTime maps to TDRC. FrameId.Year has no case here,
                    // so it returns null and the setters create no plain frame for it.
                    case FrameId.RecordingTime:		// 年
                        return Encoding.ASCII.GetBytes("TDRC");
                    case FrameId.Bpm:	// BPM
                        return Encoding.ASCII.GetBytes("TBPM");
                    case FrameId.Track:	// トラック番号
                        return Encoding.ASCII.GetBytes("TRCK");
                    case FrameId.Comment:	// コメント
                        return Encoding.ASCII.GetBytes("COMM");
                    case FrameId.PrivateFrame:
                        return Encoding.ASCII.GetBytes("AENC");
                    case FrameId.UserDefine:     // 独自フレーム
                        return Encoding.ASCII.GetBytes("TXXX");
                    }
                    return null;
                }
            }
            return null;
        }
        return null;
    }
   
    //------------------------------------------------------
    // 独自フレームのヘッダバイナリ列を返す
    //
    //
    //
    //  返り値  NULL バイナリ列は無い
    //          非NULL バイナリ列へのポインタ
    //
    public byte[] GetDdjFrameIdBytes(FrameId n)
    {
        if(this.Version != 2)
        {
            return null;
        }

        switch(n)
        {
        case FrameId.SoftwareVersion:
            return Encoding.ASCII.GetBytes("DDJ/VER\0");
        case FrameId.Duration:
            return Encoding.ASCII.GetBytes("DDJ/DUR\0");
        case FrameId.BreakInfoA:		// ブレイク情報
            return Encoding.ASCII.GetBytes("DDM/BRK1");
        case FrameId.BreakInfoB:
            return Encoding.ASCII.GetBytes("DDM/BRK2");
        case FrameId.WaveData:		// 波形情報
            return Encoding.ASCII.GetBytes("DDM/WAVE");
        case FrameId.Loop1A:		// ループ情報１
            return Encoding.ASCII.GetBytes("DDJ/L1AT");
        case FrameId.Loop2A:
            return Encoding.ASCII.GetBytes("DDJ/L2AT");
        case FrameId.Loop1B:		// ループ情報２
            return Encoding.ASCII.GetBytes("DDJ/L1BT");
        case FrameId.Loop2B:
            return Encoding.ASCII.GetBytes("DDJ/L2BT");
        case FrameId.Cue:		// キュー情報
            return Encoding.ASCII.GetBytes("DDJ/CUET");
        case FrameId.Loop1AP:		// ループ情報３
            return Encoding.ASCII.GetBytes("DDJ/L1AP");
        case FrameId.Loop2AP:
            return Encoding.ASCII.GetBytes("DDJ/L2AP");
        case FrameId.Setup:
             return Encoding.ASCII.GetBytes("DDJ/STUP");
        default:
            return null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
    } // Dispose()

    /// <summary>
    /// Dispose(bool) releases nothing, so this call only suppresses finalization.
    /// </summary>
    public void
    Dispose()
    {
        // Release unmanaged and managed resources
        Dispose(true);

        // Tell the CLR not to call Finalize()
        GC.SuppressFinalize(this);
    }
}

//*****************************************************************************
// ID3TagV2 の取り扱い
//
public partial class ID3Tag : IDisposable
{
    /// <summary>
    /// Revision of the last tag read or Reset. WriteFrame uses it to pick the frame header layout
    /// and as the index into its size-width table.
    /// </summary>
    private byte subVersion;
    /// <summary>
    /// Flag byte of the last ID3v2 header read. It is passed on to the collection's Flags.
    /// </summary>
    private byte headerFlags;
    private TagFrameCollection frames = null;
    private bool modified = false;
    /// <summary>
    /// Running byte count that WriteFrame adds to for each frame it writes. Reset sets it back to
    /// zero.
    /// </summary>
    private int writtenSize = 0;
    /// <summary>
    /// Set only by ReadTagV2, from whether the parsed frames include a PrivateFrame. Setters and
    /// Reset leave it unchanged.
    /// </summary>
    private bool hasPrivateFrame = false;
    private int dataSize = 0;

    /// <summary>
    /// Tries ID3v2 first and falls back to ID3v1. If neither marker is found, frames stays null.
    /// File.OpenRead runs outside the try blocks of both loaders, so a missing or locked file
    /// throws out of this constructor.
    /// </summary>
    public ID3Tag(string path)
    {
        if(false == LoadTagV2(path))
        {
            LoadTagV1(path);
        }
    }

    /// <summary>
    /// Leaves frames null. Call Reset, ReadTag or LoadFile before Render or the setters, which
    /// otherwise do nothing or throw.
    /// </summary>
    public ID3Tag()
    {
    }

   /// <summary>
   /// Checks the three bytes at the reader's current position: "ID3" leads to ReadTagV2 and "TAG"
   /// to ReadTagV1, each of which expects the reader to sit just past the marker. If neither
   /// matches, it looks for "TAG" in the last 128 bytes. Parse errors are not caught here and reach
   /// the caller.
   /// </summary>
   public bool ReadTag(BinaryReader B)
    {
        if(null == B)
        {
            return false;
        }

        // TAGの長さが４未満だったら失敗
        if(B.BaseStream.Length - B.BaseStream.Position < 4L)
        {
            return false;
        }
        byte[]  dt = B.ReadBytes(3);
        if( dt[0] == (byte)'I' && 
            dt[1] == (byte)'D' && 
            dt[2] == (byte)'3'     )
        {
            ReadTagV2(B);
            return true;
        }
        else if(    dt[0] == (byte)'T' && 
                    dt[1] == (byte)'A' && 
                    dt[2] == (byte)'G'     )
        {
            ReadTagV1(B);
            return true;
        }
        else if(B.BaseStream.Length > 128L)
        {
            // This seek happens even when no "TAG" follows, so a false result can still leave the
            // stream moved.
            B.BaseStream.Position = B.BaseStream.Length - 128L;
            dt = B.ReadBytes(3);
            if( dt[0] == (byte)'T' && 
                dt[1] == (byte)'A' && 
                dt[2] == (byte)'G'     )
            {
                ReadTagV1(B);
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Same order as the path constructor: the v1 attempt runs only when no ID3v2 header starts the
    /// file. Returns whether either loader parsed a tag.
    /// </summary>
    public bool LoadFile(string path)
    {
        bool ibR = false;
        if(true == LoadTagV2(path))
        {
            ibR = true;
        }
        else if(true == LoadTagV1(path))
        {
            ibR = true;
        }
        return ibR;
    }

    /// <summary>
    /// Always returns a new ByteString, never null. It stays empty when there are no frames, no
    /// frame of kind X, or the matching frame has null data. Only the first frame of kind X is
    /// used. A null enc keeps the ByteString's own encoding.
    /// </summary>
    public ByteString GetFrameValue(FrameId X, Encoding enc)
    {
        ByteString   B = new ByteString();

        if(null != enc)
        {
            B.Encoding = enc;
        }

        if(null == this.frames)
        {
            return B;
        }
        if(0 == this.frames.Count)
        {
            return B;
        }
        int n = 0;
        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                byte[]  bytes = this.frames[n].Data;
                if(null != bytes)
                {
                    // The length passed is one more than the array holds, the same +1 that
                    // AddV1Frame and RenderFrame add for the terminator or encoding byte.
                    B.AssignBytes(bytes, (UInt32)bytes.Length + 1);
                }
                return B;
            }
            n++;
        }
        return B;
    }

    /// <summary>
    /// Same lookup as the overload above, but without setting an encoding.
    /// </summary>
    public ByteString GetFrameValue(FrameId X)
    {
        ByteString   B = new ByteString();
        
        if(null == this.frames)
        {
            return B;
        }
        if(0 == this.frames.Count)
        {
            return B;
        }
        int n = 0;

        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                byte[]  bytes = this.frames[n].Data;
                if(null != bytes)
                {
                    B.AssignBytes(bytes, (UInt32)bytes.Length + 1);
                }
                return B;
            }
            n++;
        }
        return B;
    }

    //
    // パラメータ:
    //  XName[in]    ：変名称
    //  enc[in]         : テキストエンコーディング形式
    //  
    // 戻り値：
    //  変数へのポインタ
    //      
    public ByteString GetFrameText(FrameId X, Encoding enc)
    {
        ByteString   B = new ByteString();

        if(null != enc)
        {
            B.Encoding = enc;
        }

        if(null == this.frames)
        {
            return B;
        }
        if(0 == this.frames.Count)
        {
            return B;
        }
        int n = 0;
        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                B.SetBytes(this.frames[n].Data);
                return B;
            }
            n++;
        }
        return B;
    }

    public ByteString GetFrameText(FrameId X)
    {
        ByteString   B = new ByteString();
        
        if(null == this.frames)
        {
            return B;
        }
        if(0 == this.frames.Count)
        {
            return B;
        }
        int n = 0;

        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                B.SetBytes(this.frames[n].Data);
                return B;
            }
            n++;
        }
        return B;
    }

    /// <summary>
    /// Replaces the data of the first frame of kind X. If there is none, it creates a frame when X
    /// maps to a plain id or to a user-defined sub-id. Unmapped kinds and a null frames collection
    /// are ignored without error. B must not be null, because GetBytes is called on it.
    /// </summary>
    public void SetFrameValue(FrameId X, ByteString B)
    {
        if(null == this.frames)
        {
            return;
        }

        int n = 0;
        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                this.frames[n].Data = B.GetBytes();
                return;
            }
            n++;
        }

        byte[]  id;
        TagFrame    frame;
        id = this.frames.GetFrameIdBytes(X);
        if(id != null)
        {
            frame = new TagFrame(X, id, B.GetBytes());
            // Index records the frame's position in the list, taken before the Add.
            frame.Index = (UInt32)this.frames.Count;
            this.frames.Add(frame);
        }

        byte[]  subId;
        TagFrame    userFrame ;
        // This runs even after a plain frame was added, but because the two id tables share no
        // FrameId, at most one frame is created.
        subId = this.frames.GetDdjFrameIdBytes(X);
        if(subId != null)
        {
            // User-defined frames carry the UserDefine id (TXXX, or TXX under v2.2) and are told
            // apart only by their SubId.
            userFrame = new TagFrame(
                X, 
                this.frames.GetFrameIdBytes(FrameId.UserDefine),
                B.GetBytes());
            userFrame.Index = (uint)this.frames.Count;
            userFrame.SubId = subId;
            this.frames.Add(userFrame);
        }
    }

    /// <summary>
    /// Text counterpart of SetFrameValue. An existing frame is re-encoded with the encoding
    /// TagFrame.GetEncoding picks for that frame. An empty string sets Data to null, and
    /// RenderFrame then returns null, so the frame is dropped from the rendered tag.
    /// </summary>
    public void SetFrameText(FrameId X, string str)
    {
        if(null == this.frames)
        {
            return;
        }
        
        int n = 0;
        while(n < this.frames.Count)
        {
            TagFrame   frm = this.frames[n];
            if(frm.Kind == X)
            {
                Encoding    enc = TagFrame.GetEncoding(frm);
                if(str == "")
                {
                    frm.Data = null;
                }
                else
                {
                    frm.Data = enc.GetBytes(str);
                }
                
                return;
            }
            n++;
        }

        // New create 
        byte[]  id;
        TagFrame    frame;
        id = this.frames.GetFrameIdBytes(X);
        if(id != null)
         {
            frame = new TagFrame(X, id, str);
            frame.Index = (uint)this.frames.Count;
            this.frames.Add(frame);
            // The early return makes the user-defined lookup below run only for kinds with no
            // plain id.
            return;
        }

        byte[]  subId;
        TagFrame   userFrame;
    
        subId = this.frames.GetDdjFrameIdBytes(X);
        if(subId != null)
        {
            userFrame = new TagFrame(
                X, 
                this.frames.GetFrameIdBytes(FrameId.UserDefine), // V2_3_User,
                str);
            userFrame.Index = (uint)this.frames.Count;
            userFrame.SubId = subId;
            this.frames.Add(userFrame);
        }
    }

    /// <summary>
    /// Starts from a 10-byte header holding "ID3" and the revision, appends every frame that
    /// RenderFrame does not reject, then writes the synchsafe body size into bytes 6 to 9. For
    /// example, frames of 16 and 20 bytes give a 46-byte result with size 36, written as 00 00 00
    /// 24. Bytes 4 and 5 stay zero.
    /// </summary>
    public byte[] Render()
    {
        byte[]  ID = new byte[10];
        ID[0] = (byte)'I';		// ID3
        ID[1] = (byte)'D';
        ID[2] = (byte)'3';
        ID[3] = (byte)frames.Revision;		// Version
        ID[4] = 0;		// Flags
        ID[5] = 0;
        ID[6] = 0;
        ID[7] = 0;
        ID[8] = 0;
        ID[9] = 0;	// padding
    
        
        int nlist = frames.Count;
        for(int i = 0; i < nlist; i++)
        {
            byte[]  Frame = frames.RenderFrame(i);
            if(null != Frame)
            {
                byte[]  wBuf;
                int head = ID.Length;
                // Each kept frame reallocates the buffer at its old length plus the frame length
                // and copies both parts in.
                wBuf = new byte[Frame.Length + head];
                System.Array.Copy(ID, 0, wBuf, 0, head);
                System.Array.Copy(Frame, 0, wBuf, ID.Length, Frame.Length);
                ID = wBuf;
            }
        }

        // The size excludes the 10-byte header, so an empty collection writes 00 00 00 00.
        System.Array.Copy(EncodeSynchsafe4((uint)ID.Length - 10), 0, ID, 6, 4);

        return ID;
    }

    /// <summary>
    /// Returns the encoding byte of the first frame of kind X, or 0xff when there is none. frames
    /// must not be null.
    /// </summary>
    public byte GetFrameEncoding(FrameId X)
    {
        int n = 0;
        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                return (this.frames[n].TextEncoding);
            }
            n++;
        }
        return 0xff;
    }

    /// <summary>
    /// Changes only an existing frame. If no frame of kind X exists, nothing is created and no
    /// error is raised.
    /// </summary>
    public void SetFrameEncoding(FrameId X, byte r)
    {
        int n = 0;
        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                this.frames[n].TextEncoding = r;
                return;
            }
            n++;
        }
    }

    public Int32 GetMajorVersion()
    {
        // Returns the collection's Version, 1 or 2, not the ID3v2 revision. GetRevision gives
        // that.
        return  this.frames.Version;
    }

    //----------------------------------------
    // ID3タグの「サブ」バージョン番号を返す

    public Int32 GetRevision()
    {
        return this.frames.Revision;
    }

    public Int32 GetFlags()
    {
        return this.frames.Flags;
    }
    
    
    /// <summary>
    /// Returns the stored frame object itself, so changes made through it alter the tag directly.
    /// Returns null when frames is null or no frame has kind X.
    /// </summary>
    public TagFrame FindFrame(FrameId X)
    {
        if(null == this.frames)
        {
            return null;
        }
        int n = 0;
        while(n < this.frames.Count)
        {
            if(this.frames[n].Kind ==  X)
            {
                // Refer to the data
                return this.frames[n];
            }
            n++;
        }
        return null;
    }

    /// <summary>
    /// Drops every frame and starts an empty collection with the given version, revision and flags.
    /// subVersion is set too, so WriteFrame follows the new revision. headerFlags and
    /// hasPrivateFrame are left unchanged.
    /// </summary>
    public void Reset(int v, int sv, int f)
    {
        modified = false;
        writtenSize = 0;
        subVersion = (byte)sv;
        if(null != frames)
        {
            frames.Clear();
            frames = null;
        }
        frames = new TagFrameCollection(v, sv, f);
    }

    /// <summary>
    /// A stream of exactly 128 bytes qualifies. On return the position is three bytes into the last
    /// 128, whether or not "TAG" was found. Read errors are reported and give false.
    /// </summary>
    public static bool HasTagV1(System.IO.BinaryReader BR)
    {
        if(null == BR)
        {
            return false;
        }

        // Has the ID3 tag flag.
        if(BR.BaseStream.Length < 128L)
        {
            return false;
        }
        BR.BaseStream.Position = BR.BaseStream.Length - 128L;

        byte[] marker;
        try
        {
            marker = BR.ReadBytes(3);
            if(marker[0] == (byte) 'T' && marker[1] == (byte) 'A' && marker[2] == (byte) 'G')
            {
                return true;
            }
        }
        catch(Exception exp)
        {
            Module1.ShowExceptionMsg(
                exp, 
                "DDJContets.dll" + " " + "[ID3Tag::AnalysisID3TagV1]");
        }
        return false;
    }

    //----------------------------------------
    // ID3タグの有無とその位置をチェックする
    // パラメータ:
    //  BinaryReader [I/O] : バイナリリーダオブジェクト
    //  Pos[OUT] : ID3タグサイズ（ID3が無い場合には0）
    //
    // 戻り値：
    //  true - あり, false - なし
    //
    public static bool FindId3v2Tag(System.IO.BinaryReader BR, ref long Pos)
    {
        if(BR == null)
        {
            return false;
        }
        if(BR.BaseStream.Position != 0)
        {
            BR.BaseStream.Position = 0;
        }
        byte[]  dt;
        
        const string    hd = "DDJContets.dll [ID3Tag::AnalysisID3Tag]";
        bool    bR = false;

        Pos = 0;
        try
        {            
            // The loop needs more than 10 bytes left, so a header that ends exactly at the end of
            // the stream is not counted.
            while(BR.BaseStream.Length - BR.BaseStream.Position > 10L)
            {
                dt = BR.ReadBytes(3);
                if(dt[0] != (byte)'I' || dt[1] != (byte)'D' || dt[2] != (byte)'3')
                {
                    break;
                }
                BR.BaseStream.Position += 3L;
            
                UInt32  tagSize = DecodeSynchsafe4(BR.ReadBytes(4));	
                    
                Pos += tagSize + 10;
                    
                BR.BaseStream.Position = Pos;
                bR = true;
            }
            return bR;
        }
        catch(Exception exp)
        {
            // 呼出し：エラーダイヤログの表示
            Module1.ShowExceptionMsg(exp, hd);
        }
        finally
        {
            BR.BaseStream.Position = 0;
        }
        return false;
    }

    //----------------------------------------
    // ID3v1 タグを読み込む
    //
    // パラメータ:
    //  BinaryReader [I/O] : バイナリリーダオブジェクト
    //
    private void ReadTagV1(BinaryReader BR)
    {
        byte[]    artist;

        byte[] title = BR.ReadBytes(30);
        artist     = BR.ReadBytes(30);
        byte[] album = BR.ReadBytes(30);
        byte[] year = BR.ReadBytes(4);
        byte[] comment = BR.ReadBytes(30);
        // v1.1 test: a zero at comment byte 28 followed by a non-zero byte 29. For example, byte
        // 28 = 00 and byte 29 = 07 gives a 28-byte comment and track 7. A zero byte 29 falls
        // through to v1.0 with no track frame.
        if(comment[28] == 0 && comment[29] != 0)
        {
            subVersion = 1;		// v1.1
                
            // ファームの新規作成
            frames = new TagFrameCollection(1, 1, 0 );
            AddV1Frame(Encoding.ASCII.GetBytes("NAME"), FrameId.Title, title);
            AddV1Frame(Encoding.ASCII.GetBytes("ARTIST"), FrameId.Artist, artist);
            AddV1Frame(Encoding.ASCII.GetBytes("ALBUM"), FrameId.Album, album);
            AddV1Frame(Encoding.ASCII.GetBytes("YEAR"), FrameId.Year, year);
        
            byte[]    shortComment = new byte[28];
            System.Array.Copy(comment, 0, shortComment, 0, 28);
            AddV1Frame(Encoding.ASCII.GetBytes("COMMENT"), FrameId.Comment, shortComment);
            byte[] track = new byte[1];
            System.Array.Copy(comment, 29, track, 0, 1);
            AddV1Frame(Encoding.ASCII.GetBytes("TRACK"), FrameId.Track, track);
            
            // The genre byte comes right after the comment field, so it must be read after the
            // five fields above.
            AddV1Frame(Encoding.ASCII.GetBytes("GENRE"), FrameId.Genre, BR.ReadBytes(1));

        }
        else
        {
            subVersion = 0;		// v1.0
                
            // ファームの新規作成
            frames = new TagFrameCollection(1, 0, 0 );
            AddV1Frame(Encoding.ASCII.GetBytes("NAME"), FrameId.Title, title);
            AddV1Frame(Encoding.ASCII.GetBytes("ARTIST"), FrameId.Artist, artist);
            AddV1Frame(Encoding.ASCII.GetBytes("ALBUM"), FrameId.Album, album);
            AddV1Frame(Encoding.ASCII.GetBytes("YEAR"), FrameId.Year, year);
            AddV1Frame(Encoding.ASCII.GetBytes("COMMENT"), FrameId.Comment, comment);

            AddV1Frame(Encoding.ASCII.GetBytes("GENRE"), FrameId.Genre, BR.ReadBytes(1));
        }
    } // void

    //----------------------------------------
    // 指定されたファイルからID3v1.1タグをBuffに書き込む
    public bool LoadTagV1(string pID3FileName)
    {
        BinaryReader BR;
        // Read the ID3v1.1 tag.
        System.IO.FileStream    fs = System.IO.File.OpenRead(pID3FileName);
        BR = new BinaryReader(fs);

        try
        {
            // Move pointer at the last.
            long file_size = BR.BaseStream.Length;
            if(file_size < 128)
            {
                return false;
            }
            BR.BaseStream.Position = file_size - 128;
            
            if(BR.ReadByte() != (byte)'T')
            {
                return false;
            }
            if(BR.ReadByte() != (byte)'A')
            {
                return false;
            }
            if(BR.ReadByte() != (byte)'G')
            {
                return false;
            }
            
            ReadTagV1(BR);
            return true;
        }
        catch( Exception exp)
        {
            Module1.ShowExceptionMsg(exp, "DDJContets.dll" + " " + "[ID3Tag::LoadV1]");
        }
        finally
        {
            fs.Close();
        }
        return false;
    }
    //*****************************************************************************
    // Bytes 配列に新規バイト列を保管する。
  void    AddV1Frame(byte[] id, FrameId XName, byte[] Data)
    {
        if(Data.Length == 0)
        {
            return;
        }

        TagFrame    f;
        byte[]  wData;
        f = new TagFrame();
        f.Index = (uint)frames.Count;
        f.Id = id;		// ID
        f.Flags1 = 0x00;	// flgs
        f.Flags2 = 0x00;	// flgs
        f.Position = 0x00;
        f.Reserved = 0x00;
        f.TextEncoding = 0x00;	// Text Encording
    
        wData = new byte[Data.Length + 1];
        f.Data = wData;
        System.Array.Copy(Data, 0, wData, 0, Data.Length);
        wData[wData.Length - 1] = 0;
        f.SizeBytes = EncodeSynchsafe4((uint)f.Data.Length + 1);
        
        f.Kind = XName;

        
        
        frames.Add(f);
    }

    //*****************************************************************************
    // ID3v2 タグ読み込み
    //
    // パラメータ:
    //  BinaryReader[in] : オープン済みバイナリリーダ
    //
    private void ReadTagV2(BinaryReader BR)
    {
        // バージョン番号を取得
        byte    majorVersion, revision;
        majorVersion = BR.ReadByte();
        revision = BR.ReadByte();

        // A major version other than 2, 3 or 4 leaves subVersion as set by an earlier read or
        // Reset.
        if(majorVersion == 2)	// ID3v2.2
        {
            subVersion = 2;
        }
        else if(majorVersion == 3)		// ID3v2.3
        {
            // A major version of 3 with a revision byte of 1 is still v2.3. Any other revision
            // value leaves subVersion as it was.
            if(revision == 0)
            {
                subVersion = 3;
            }
            else if(revision == 1)
            {
                subVersion = 3;
            }
        }
        else if(majorVersion == 4)		// ID3v2.4
        {
            subVersion = 4;
        }
        // The header flags byte is read next and becomes the collection's Flags.
        headerFlags = BR.ReadByte();		// フラグ
        frames = new TagFrameCollection(2, subVersion, headerFlags);

        {
            // For example, size bytes 00 00 02 01 decode to 2*128+1 = 257, so 257 bytes are read.
            // ReadBytes returns fewer when the stream ends early.
            UInt32 tagSize	= DecodeSynchsafe4(BR.ReadBytes(4));	// サイズ
            
            ParseFrames(BR.ReadBytes((int)tagSize));
        }
        hasPrivateFrame = (FindFrame(FrameId.PrivateFrame) == null) ? false : true;
    }

    //*****************************************************************************
    // ファイルからID3タグフレームをロード
    //
    // パラメータ:
    //  ID[in] : フルパスファイル名
    //
    // 戻り値：
    //  true : 成功
    //  false : 失敗
    //
    private bool LoadTagV2(string ID)
    {
        string  msgh;
        System.IO.BinaryReader  BR;
        byte[] by;

        System.IO.FileStream    fs = System.IO.File.OpenRead(ID);
        BR = new BinaryReader(fs);
        try
        {
            if(BR.BaseStream.Length - BR.BaseStream.Position < 10)
            {
                return false;
            }
            // ID3 ヘッダのチェック
            by = BR.ReadBytes(3);
            if(    by[0] == (byte)'I' && 
                by[1] == (byte)'D' && 
                by[2] == (byte)'3'     )
            {
                ReadTagV2(BR);
                return true;
            }
        }
        catch( Exception exp)
        {
            msgh  = "DDJContets.dll" + " " + "[ID3Tag::LoadV2]\n";
            msgh += "FileName = ";
            msgh += ID;
            Module1.ShowExceptionMsg(exp, msgh);
        }
        finally
        {
            fs.Close();
        }
        return false;
    }

    //*****************************************************************************
    // unSynchsafe 文字列
    // ID3v2 専用
    //
    // パラメータ:
    //  List [I/O] : 変更対象バイナリ列
    //
    uint RemoveUnsynchronization(byte[] List)
    {
        bool flag = false;
        uint Wpos = 0;

        for(int i = 0; i < List.Length; i++)
        {
            byte c = List[i];
            if(c == 0xff)
            {
                flag = true;
            }
            else if(flag && c == 0)
            {
                flag = false;
                continue;
            }
            else
            {
                flag = false;
            }
            List[Wpos++] = c;
        }
        return Wpos;		// 有効バイト
    }

    //----------------------------------------
    // フレームを１つ書き込む BinaryWriter版
    // パラメータ:
    //  Obj[I]  : オブジェクト
    //  BinaryWriter[I/O] : バイナリライタ
    //

    private void WriteFrame(TagFrame Obj, System.IO.BinaryWriter BW)
    {
        uint size;

        // Width in bytes of the size field, indexed by subVersion.
        UInt32[] fsz = new UInt32[5]{ 
            3,      // ID3v1.0
            0,      // ID3v1.1
            3,      // ID3v2.2
            4,      // ID3v2.3
            4,      // ID3v2.4
        };
        try
        {
            byte[] wdt;
            if(null == Obj.Data)
            {
                return;
            }
            
            BW.Write(Obj.Id);
            size = (UInt32)(((Obj.SubId == null) ? 0 : Obj.SubId.Length) + Obj.Data.GetLength(0) + 1);
            byte    sb = subVersion;
           
            // For v2.3 the size is written as plain big-endian; v2.4 writes it synchsafe.
            if(sb > 2)
            {
                // wdt is filled for every v2.3/v2.4 frame, but only v2.3 writes it, because v2.4
                // writes the synchsafe form instead.
                wdt = new byte[(int)fsz[sb]];
                wdt[0] = (byte)(size >> (8 * 3));
                wdt[1] = (byte)(size >> (8 * 2));
                wdt[2] = (byte)(size >> (8 * 1));
                wdt[3] = (byte)size;
                BW.Write((sb == 4) ? EncodeSynchsafe4(size) : wdt);

                BW.Write(Obj.Flags1);
                BW.Write(Obj.Flags2);
                BW.Write(Obj.TextEncoding);

                if(Obj.SubId != null)
                {
                    BW.Write(Obj.SubId);
                }
                BW.Write(Obj.Data);
                writtenSize += (int)fsz[sb] * 2 + 2 + (int)size;
            }
            else
            {
                // v2.2 has no flag bytes, so the 3-byte big-endian size is followed directly by
                // the encoding byte.
                byte[]  wData = new byte[(int)fsz[sb]];
                wData[0] = (byte)(size >> (8 * 2));
                wData[1] = (byte)(size >> (8 * 1));
                wData[2] = (byte)(size >> (8 * 0));
                BW.Write(wData);
                BW.Write(Obj.TextEncoding);
                
                if(Obj.SubId != null)
                {
                    BW.Write(Obj.SubId);
                }
                BW.Write(Obj.Data);
                writtenSize += (int)fsz[sb] * 2 + (int)size;
            }
        }
        catch(Exception exp)
        {
            Module1.ShowExceptionMsg(
                exp, 
                "DDJContets.dll" + " " + "[ID3Tag::WriteTagV2]");
        }
    }

    /// <summary>
    /// Reads through GetFrameText. Writing goes through SetFrameValue, so it creates a Title frame
    /// when none exists and does nothing while frames is null.
    /// </summary>
    public ByteString Title
    {
        get
        {
            return GetFrameText(FrameId.Title);
        }
        set
        {
            SetFrameValue(FrameId.Title, value);
        }
    }

    /// <summary>
    /// Reflects only the last ReadTagV2. It is not recomputed after frames are added or Reset is
    /// called.
    /// </summary>
    public Boolean HasPrivateFrame
    {
        get
        {
            return hasPrivateFrame;
        }
    }

    /// <summary>
    /// Plain stored value. Nothing in this class sets or reads it apart from this property.
    /// </summary>
    public Int32 DataSize
    {
        get
        {
            return dataSize;
        }
        set
        {
            dataSize = value;
        }
    }


    /// <summary>
    /// Decodes a synchsafe size 3 or 4 bytes wide. A null array or any other width gives 0. The
    /// array length must equal sf, or the decoder throws.
    /// </summary>
    public static UInt32 DecodeSize(byte[] data, Int32 sf)
    {
        UInt32    retPar = 0;
        
        if(null == data)
        {
            return 0;
        }
        switch(sf)
        {
        case 3:
            {
                retPar = DecodeSynchsafe3(data);
                break;
            }   // case 3
            
        case 4:
            {
                retPar = DecodeSynchsafe4(data);
                break;
            }
        default:
            break;

        }   // switch
        return retPar;
    }


    //*****************************************************************************
    // Synchsafe 化された 4 バイトの値を U_INT32 に変換する
    public static UInt32 DecodeSynchsafe4(byte[] p)
    {
        if(p.Length != 4)
        {
            throw new Exception("Synchsafe4ToUInt32()");
        }
        else
        {
            UInt32 n;
            n = (UInt32)p[0];
            n <<= 7;
            n |= (UInt32)p[1];
            n <<= 7;
            n |= (UInt32)p[2];
            n <<= 7;
            n |= (UInt32)p[3];
            return n;
        }
    }
    // Synchsafe 化された 3 バイトの値を U_INT32 に変換する
    public static UInt32 DecodeSynchsafe3(byte[] p)
    {
        if(p.Length != 3)
            throw new Exception("Synchsafe3ToUInt32()");
        else
        {
            UInt32 n;
            n = (UInt32)p[0];
            n <<= 7;
            n |= (UInt32)p[1];
            n <<= 7;
            n |= (UInt32)p[2];
            return n;
        }
    }
    // 符号の無い 32 ビット整数を Synchsafe 化した 3 または 4 バイトの値に変換する
    byte[]  EncodeSynchsafe(UInt32 n, Int32 sf)
    {
        switch(sf)
        {
        case 3:
            return EncodeSynchsafe3(n);
        case 4:
            return EncodeSynchsafe4(n);
        default:
            return null;
        }
    }

    // 符号の無い 32 ビット整数を Synchsafe 化した 4 バイトの値に変換する
    byte[]  EncodeSynchsafe4(UInt32 n)
    {
        byte[]  p = new byte[4];
        p[3] = (byte)(n & 0x7f);
        n >>= 7;    // 7 ビットシフト
        p[2] = (byte)(n & 0x7f);
        n >>= 7;    // 7 ビットシフト
        p[1] = (byte)(n & 0x7f);
        n >>= 7;    // 7 ビットシフト
        p[0] = (byte)(n & 0x7f);
        return p;
    } // UInt32ToSynchsafe()
    // 符号の無い 32 ビット整数を Synchsafe 化した 3 バイトの値に変換する
    byte[]  EncodeSynchsafe3(UInt32 n)
    {
        byte[]  p = new byte[3];
        p[2] = (byte)(n & 0x7f);
        n >>= 7;    // 7 ビットシフト
        p[1] = (byte)(n & 0x7f);
        n >>= 7;    // 7 ビットシフト
        p[0] = (byte)(n & 0x7f);
        return p;
    } // UInt32ToSynchsafe()

    // 符号無し 8 ビット整数→32 ビット整数変換（共用体に頼っていない）
    UInt32 BytesToUInt32(byte[] p, Int32 sf)
    {
        if(p == null)
        {
            return 0;
        }
        switch(sf)
        {
        case 3:
            return Bytes3ToUInt32(p);
        case 4:
            return Bytes4ToUInt32(p);
        default:
            return 0;
        }
    }

    // 符号無し 8 ビット整数→32 ビット整数変換（共用体に頼っていない）
    UInt32 Bytes4ToUInt32(byte[] p)
    {
        if(p.Length != 4)
            throw new Exception("Bytes4ToUInt32()");
        else
        {
            // For example, 00 00 01 2C gives 300.
            return (((UInt32)p[0] << 8 | (UInt32)p[1]) << 8 | (UInt32)p[2]) << 8 | (UInt32)p[3];
        } // if...else...
    } // Bytes4ToUInt32()
    // 符号無し 8 ビット整数→32 ビット整数変換（共用体に頼っていない）
    UInt32 Bytes3ToUInt32(byte[] p)
    {
        if(p.Length != 3)
            throw new Exception("Bytes4ToUInt32()");
        else
        {
            // For example, 01 00 00 gives 65536.
            return ((UInt32)p[0] << 8 | (UInt32)p[1]) << 8 | (UInt32)p[2];
        }
    }

    protected virtual void Dispose(bool disposing)
    {
    } // Dispose()

    /// <summary>
    /// Dispose(bool) releases nothing, so this call only suppresses finalization.
    /// </summary>
    public void
    Dispose()
    {
        // Release unmanaged and managed resources
        Dispose(true);

        // Tell the CLR not to call Finalize()
        GC.SuppressFinalize(this);
    }



} // class id3v2
