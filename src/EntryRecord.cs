/*
 * Serializes one entry record in two forms that share a fixed 58-byte block of numeric fields,
 * which ReadFields and WriteFields handle in the same order. ReadFrom and WriteTo put a 16-bit id
 * in front of that block, for 60 bytes in all. TryReadFrom and TryWriteTo instead put a 16-byte
 * name slot and a 242-byte path slot in front of it, 316 bytes in all, and convert between that
 * name and path and the id through a ContentList. Multi-byte values pass through ByteOrder.Swap on
 * both reads and writes.
 */
using System;
using System.IO;

public class EntryRecord : IDisposable
{
    public ByteString FileName;
    public ByteString FolderPath;
    /// <summary>
    /// ReadFrom takes this from the stream, and TryReadFrom takes it from the matching content
    /// item. It stays ushort.MaxValue, the constructor's value, when TryReadFrom finds no match.
    /// </summary>
    public ushort EntryId;
    /// <summary>
    /// These fields are only carried between ReadFields, WriteFields and ClearFields; their
    /// declared widths and the order in those methods fix the 58-byte block.
    /// </summary>
    private short word1;
    private int dword1;
    private short word2;
    private short word3;
    private short word4;
    private short word5;
    private int dword2;
    private int dword3;
    private int dword4;
    private int dword5;
    private int dword6;
    private int dword7;
    private int dword8;
    private byte byte1;
    private byte byte2;
    private byte byte3;
    private byte byte4;
    private byte byte5;
    private byte byte6;
    private byte byte7;
    private byte byte8;
    private byte byte9;
    private byte byte10;
    private byte byte11;
    private byte byte12;
    private byte byte13;
    private byte byte14;
    private byte byte15;
    private byte byte16;

    public EntryRecord()
    {
      EntryId = ushort.MaxValue;
    }

    public void ReadFrom(BinaryReader s)
    {
      EntryId = ByteOrder.Swap(s.ReadUInt16());
      ReadFields(s);
    }

    /// <summary>
    /// When zeroFields is true, every numeric field is written as zero and only the id keeps its value.
    /// </summary>
    public void WriteTo(BinaryWriter s, bool zeroFields)
    {
      // ClearFields changes the record itself, so the fields stay zero after this call, not only
      // in the bytes written.
      if (zeroFields)
        ClearFields();
      s.Write(ByteOrder.Swap(EntryId));
      WriteFields(s);
    }

    public bool TryReadFrom(BinaryReader s, ContentList contents)
    {
      // Sized for the larger block; the 13-byte name read reuses its start.
      byte[] buffer = new byte[239];
      int nameIndex = 0;
      do
      {
        buffer[nameIndex] = s.ReadByte();
        ++nameIndex;
      }
      while (nameIndex < 13);
      FileName = new ByteString(13U);
      FileName.SetData(buffer, 13U);
      // Three bytes after the name block are read and discarded, so the name slot is 16 bytes
      // on disk.
      s.ReadByte();
      s.ReadByte();
      s.ReadByte();
      int pathIndex = 0;
      do
      {
        buffer[pathIndex] = s.ReadByte();
        ++pathIndex;
      }
      while (pathIndex < 239);
      FolderPath = new ByteString(239U);
      FolderPath.SetData(buffer, 239U);
      // Likewise three discarded bytes after the path, making a 242-byte slot.
      s.ReadByte();
      s.ReadByte();
      s.ReadByte();
      // The numeric block follows the path slot directly. It is read before the lookup so the
      // stream sits at the next record even when no content item matches.
      ReadFields(s);
      ContentInfo contentItem = contents.FindByPath(FolderPath.ToText(), FileName.ToText());
      // On a miss EntryId keeps its previous value and false is returned; TryReadEntries then
      // drops the record.
      if (contentItem != null)
      {
        EntryId = contentItem.Id;
        return true;
      }
      return false;
    }

    public bool TryWriteTo(BinaryWriter s, ContentList contents)
    {
      // Nothing is written when the id has no content item.
      ContentInfo contentItem = contents.FindById(EntryId);
      if (contentItem != null)
      {
        // The name and path are rebuilt from the content item, not from what was read earlier, so
        // the output follows the current ContentList.
        FileName = new ByteString(contentItem.FileName);
        byte[] nameBytes = FileName.GetBytes();
        int nameIndex = 0;
        do
        {
          // Writes exactly 12 bytes, cutting longer names and zero-padding shorter ones. With the
          // four zeros after the loop the slot is 16 bytes, matching the 13 plus 3 bytes
          // TryReadFrom consumes. A 5-byte name gives 5 name bytes followed by 11 zeros.
          if (nameIndex < nameBytes.Length)
            s.Write(nameBytes[nameIndex]);
          else
            s.Write((byte) 0);
          ++nameIndex;
        }
        while (nameIndex < 12);
        s.Write((byte) 0);
        s.Write((byte) 0);
        s.Write((byte) 0);
        s.Write((byte) 0);
        FolderPath = new ByteString(contentItem.FolderPath);
        byte[] pathBytes = FolderPath.GetBytes();
        int pathIndex = 0;
        do
        {
          // The path uses the same scheme: 238 bytes, cut or zero-padded, plus four zeros make the
          // 242-byte slot, so byte 239 of the slot is written as zero.
          if (pathIndex < pathBytes.Length)
            s.Write(pathBytes[pathIndex]);
          else
            s.Write((byte) 0);
          ++pathIndex;
        }
        while (pathIndex < 238);
        s.Write((byte) 0);
        s.Write((byte) 0);
        s.Write((byte) 0);
        s.Write((byte) 0);
        // No id is written in this form; on reading, the id comes back through FindByPath.
        WriteFields(s);
        return true;
      }
      return false;
    }

    private void ReadFields(BinaryReader s)
    {
      // Order and widths here must match WriteFields exactly, since neither form stores field
      // lengths or tags.
      word1 = (short) ByteOrder.Swap(s.ReadUInt16());
      dword1 = (int) ByteOrder.Swap(s.ReadUInt32());
      word2 = (short) ByteOrder.Swap(s.ReadUInt16());
      word3 = (short) ByteOrder.Swap(s.ReadUInt16());
      word4 = (short) ByteOrder.Swap(s.ReadUInt16());
      word5 = (short) ByteOrder.Swap(s.ReadUInt16());
      dword2 = (int) ByteOrder.Swap(s.ReadUInt32());
      dword3 = (int) ByteOrder.Swap(s.ReadUInt32());
      dword4 = (int) ByteOrder.Swap(s.ReadUInt32());
      dword5 = (int) ByteOrder.Swap(s.ReadUInt32());
      dword6 = (int) ByteOrder.Swap(s.ReadUInt32());
      dword7 = (int) ByteOrder.Swap(s.ReadUInt32());
      dword8 = (int) ByteOrder.Swap(s.ReadUInt32());
      byte1 = s.ReadByte();
      byte2 = s.ReadByte();
      byte3 = s.ReadByte();
      byte4 = s.ReadByte();
      byte5 = s.ReadByte();
      byte6 = s.ReadByte();
      byte7 = s.ReadByte();
      byte8 = s.ReadByte();
      byte9 = s.ReadByte();
      byte10 = s.ReadByte();
      byte11 = s.ReadByte();
      byte12 = s.ReadByte();
      byte13 = s.ReadByte();
      byte14 = s.ReadByte();
      byte15 = s.ReadByte();
      byte16 = s.ReadByte();
    }

    private void WriteFields(BinaryWriter s)
    {
      s.Write(ByteOrder.Swap(word1));
      s.Write(ByteOrder.Swap(dword1));
      s.Write(ByteOrder.Swap(word2));
      s.Write(ByteOrder.Swap(word3));
      s.Write(ByteOrder.Swap(word4));
      s.Write(ByteOrder.Swap(word5));
      s.Write(ByteOrder.Swap(dword2));
      s.Write(ByteOrder.Swap(dword3));
      s.Write(ByteOrder.Swap(dword4));
      s.Write(ByteOrder.Swap(dword5));
      s.Write(ByteOrder.Swap(dword6));
      s.Write(ByteOrder.Swap(dword7));
      s.Write(ByteOrder.Swap(dword8));
      s.Write(byte1);
      s.Write(byte2);
      s.Write(byte3);
      s.Write(byte4);
      s.Write(byte5);
      s.Write(byte6);
      s.Write(byte7);
      s.Write(byte8);
      s.Write(byte9);
      s.Write(byte10);
      s.Write(byte11);
      s.Write(byte12);
      s.Write(byte13);
      s.Write(byte14);
      s.Write(byte15);
      s.Write(byte16);
    }

    private void ClearFields()
    {
      // Clears every field ReadFields fills, in a different order, which does not matter because
      // each is a separate assignment; EntryId, FileName and FolderPath are left unchanged.
      word1 = (short) 0;
      dword1 = (int) 0;
      word5 = (short) 0;
      word4 = (short) 0;
      word3 = (short) 0;
      word2 = (short) 0;
      dword5 = (int) 0;
      dword4 = (int) 0;
      dword3 = (int) 0;
      dword2 = (int) 0;
      dword6 = (int) 0;
      dword8 = (int) 0;
      dword7 = (int) 0;
      byte4 = (byte) 0;
      byte3 = (byte) 0;
      byte2 = (byte) 0;
      byte1 = (byte) 0;
      byte8 = (byte) 0;
      byte7 = (byte) 0;
      byte6 = (byte) 0;
      byte5 = (byte) 0;
      byte12 = (byte) 0;
      byte11 = (byte) 0;
      byte10 = (byte) 0;
      byte9 = (byte) 0;
      byte16 = (byte) 0;
      byte15 = (byte) 0;
      byte14 = (byte) 0;
      byte13 = (byte) 0;
    }

    /// <summary>
    /// Empty here; Dispose calls it with true so a subclass can override it.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
    }

    public void Dispose()
    {
      ReleaseResources(true);
      GC.SuppressFinalize(this);
    }
}
