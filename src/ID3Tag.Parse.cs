using System;
using System.Linq;
using System.Text;

//*****************************************************************************
// ID3TagV2 フレーム領域の読み込み
//
public partial class ID3Tag
{
    //----------------------------------------
    // タグ本体（ヘッダの後）からフレームを読み込む
    // The inverse of TagFrameCollection.RenderFrame. A v2.2 header is a 3-byte ID and a 3-byte
    // size; a v2.3/v2.4 header is a 4-byte ID, a 4-byte size (synchsafe in v2.4 only) and two
    // flag bytes. The walk stops at the padding (an ID byte of 0) or at a frame that does not fit.
    //
    // パラメータ:
    //  frameArea[in] : タグサイズ分のバイト列
    //
    private void ParseFrames(byte[] frameArea)
    {
        int idLength = (frames.Revision == 2) ? 3 : 4;
        int headLength = (frames.Revision == 2) ? 6 : 10;
        byte[] userDefine = frames.GetFrameIdBytes(FrameId.UserDefine);
        int pos = 0;

        while(pos + headLength < frameArea.Length && frameArea[pos] != 0)
        {
            byte[] id = new byte[idLength];
            byte[] sizeBytes = new byte[idLength];
            System.Array.Copy(frameArea, pos, id, 0, idLength);
            System.Array.Copy(frameArea, pos + idLength, sizeBytes, 0, idLength);
            uint size = (frames.Revision == 4) ? DecodeSynchsafe4(sizeBytes) : BytesToUInt32(sizeBytes, idLength);
            int body = pos + headLength;
            if(size == 0 || body + size > frameArea.Length)
            {
                break;
            }

            TagFrame f = new TagFrame();
            f.Index = (uint)frames.Count;
            f.Position = (uint)pos;
            f.Id = id;
            f.SizeBytes = sizeBytes;
            if(headLength == 10)
            {
                f.Flags1 = frameArea[pos + 8];
                f.Flags2 = frameArea[pos + 9];
            }
            f.TextEncoding = frameArea[body];

            foreach(FrameId k in Enum.GetValues(typeof(FrameId)))
            {
                byte[] kindId = frames.GetFrameIdBytes(k);
                byte[] subId = frames.GetDdjFrameIdBytes(k);
                if(kindId != null && id.SequenceEqual(kindId) && f.SubId == null)
                {
                    f.Kind = k;
                }
                else if(subId != null && id.SequenceEqual(userDefine) && size >= 9
                    && new ArraySegment<byte>(frameArea, body + 1, 8).SequenceEqual(subId))
                {
                    // An application frame: a user-defined text frame whose body starts with
                    // one of the program's 8-byte SubIds.
                    f.Kind = k;
                    f.SubId = subId;
                }
            }

            int head = body + 1 + ((f.SubId == null) ? 0 : 8);
            f.Data = new byte[body + (int)size - head];
            System.Array.Copy(frameArea, head, f.Data, 0, f.Data.Length);
            // UTF-16 with a byte order mark is kept as the program writes it: little-endian, no mark.
            if(f.TextEncoding == 1 && f.Data.Length >= 2 && (f.Data[0] == 0xFF && f.Data[1] == 0xFE || f.Data[0] == 0xFE && f.Data[1] == 0xFF))
            {
                f.Data = Encoding.Convert(f.Data[0] == 0xFE ? Encoding.BigEndianUnicode : Encoding.Unicode, Encoding.Unicode, f.Data, 2, f.Data.Length - 2);
            }
            frames.Add(f);
            pos = body + (int)size;
        }
    }
}
