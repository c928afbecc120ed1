/*
 * Reads and writes a binary playlist made of two byte-swapped header words followed by entries
 * handled by EntryList. It also converts between a stored .dpf in the playlists folder and a .tmp
 * in the temp folder under one drive root. Load and Save move the whole list to and from a single
 * file. Import reads a .tmp with its 50-byte label and then calls Save to rewrite the matching
 * .dpf, while Export first calls Load on the .dpf and then writes the .tmp. The editing methods
 * forward to EntryList, show a message box on an exception and return a sentinel instead of
 * throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Owns its EntryList and releases it in Dispose; one instance carries the header, paths and flag
/// left by its most recent Load, Save, Import or Export.
/// </summary>
public class Playlist : IDisposable
{
    /// <summary>
    /// Stored as int but written back as uint, so a header word read from a file round-trips bit
    /// for bit through the unchecked casts.
    /// </summary>
    private int version;
    private int revision;
    private EntryList entries;
    private String playlistPath;        //failinimi meelde
    private String tempPath;            //failinimi meelde
    /// <summary>
    /// Set by Save and handed to WriteEntries; Import reuses whatever value the last Save stored,
    /// which is false on a new instance.
    /// </summary>
    private bool zeroFields;

    public Playlist(int capacity)     //konstruktor
    {
        // A new playlist has version 0x90000 and revision 0, and Save writes these unless Load or
        // Import has replaced them.
        this.version = 0x90000;
        this.revision = 0;
        this.entries = new EntryList(capacity);
    }

    /// <summary>
    /// Joined to the drive root by plain concatenation, so root must end with a path separator;
    /// both fields are static and writable, so a change affects every instance.
    /// </summary>
    public static string PlaylistsFolder = @"DENON_DJ\PLAYLISTS\";
    public static string TempFolder = @"DENON_DJ\TEMP\";

    /// <summary>
    /// This does the same as Dispose(true) without suppressing finalization.
    /// </summary>
    private void DisposeEntries()    //destruktor
    {
        if (this.entries != null)
            this.entries.Dispose();
    }

    public void Load(String fileName)               //faililaadimine
    {
        FileStream stream = null;
        BinaryReader reader = null;

        try
        {
            stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(stream);

            // Header words are stored with the reverse byte order from BinaryReader's
            // little-endian reads, so every header value goes through ByteOrder.Swap on both
            // read and write.
            this.version = (int) ByteOrder.Swap(reader.ReadUInt32());
            this.revision = (int) ByteOrder.Swap(reader.ReadUInt32());

            // EntryList reads the rest of the stream, starting right after the eight header bytes.
            this.entries.ReadEntries(reader);
        }
        catch (Exception e)
        {
            string s = "A fatal error occurred.\n";
            s = s + " FileName = ";
            s = s + fileName;
            s = s + "\n";
            s = s + e.Message;
            MessageBox.Show(s, "PlayList::Load Error");

            // Rethrowing after the box lets a caller such as Export stop before it creates its
            // .tmp.
            throw e;
        }
        finally
        {
            // Closing the BinaryReader also closes the stream it wraps, so the second Close finds
            // the stream already closed.
            if (reader != null)
                reader.Close();
            if (stream != null)
                stream.Close();
        }
    }

    /// <summary>
    /// FileMode.Create truncates any existing file before writing, and errors are shown and turned
    /// into false rather than thrown.
    /// </summary>
    public bool Save(String fileName, bool zeroFields)    //failisalvestus
    {
        FileStream stream = null;
        BinaryWriter writer = null;

        try
        {
            // Stored before the file is opened, so a later Import reuses this flag even when this
            // save fails.
            this.zeroFields = zeroFields;
            stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            writer = new BinaryWriter(stream);

            writer.Write(ByteOrder.Swap((uint) this.version));
            writer.Write(ByteOrder.Swap((uint) this.revision));

            this.entries.WriteEntries(writer, this.zeroFields);
        }
        catch (Exception e)
        {
            string s = "A fatal error occurred.\n";
            s = s + " FileName = ";
            s = s + fileName;
            s = s + "\n";
            s = s + e.Message;
            MessageBox.Show(s, "PlayList::Save Error");
            return false;
        }
        finally
        {
            if (writer != null)
                writer.Close();
            if (stream != null)
                stream.Close();
        }
        return true;
    }

    public PlayList Import(String root, PlayList info, ContentList contents)    //temporaarfailist CDJ-i DPFiks
    {
        FileStream stream = null;
        BinaryReader reader = null;
        Byte[] byteArray = null;
        ByteString label;

        // The same name from info.Title.ToText() builds both paths, so a .dpf and its .tmp always pair up
        // by file name under the drive root.
        this.playlistPath = root + PlaylistsFolder + info.Title.ToText() + ".dpf";
        this.tempPath = root + TempFolder + info.Title.ToText() + ".tmp";
        
        try
        {
            stream = new FileStream(this.tempPath, FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(stream);

            this.version = (int) ByteOrder.Swap(reader.ReadUInt32());
            this.revision = (int) ByteOrder.Swap(reader.ReadUInt32());

            // Only the first 50 bytes of the buffer are filled and passed to the 50-byte label.
            byteArray = new Byte[0xef];
            for (int index = 0; index < 50; index++)
                byteArray[index] = reader.ReadByte();
            label = new ByteString(50);
            label.SetData(byteArray, 50);

            // Skipping these two bytes puts the entries at offset 60 (8 header bytes + 50 label
            // bytes + 2).
            reader.ReadByte();
            reader.ReadByte();

            this.entries.TryReadEntries(reader, contents);

            // Converting the temp file also writes the stored .dpf at once, using the flag from
            // the last Save call (false if Save has never run). A failed save has shown its own box.
            if (!this.Save(this.playlistPath, this.zeroFields))
                return null;
            info.Entries = label;
            return info;
        }        
        catch (Exception e)
        {
            string arg = "A fatal error occurred.\n";
            arg = arg + e.Message;
            MessageBox.Show(arg, "PlayList::Import Error");
            // On failure the caller gets null and info.Entries is left as it was, since the label is
            // only assigned after the save succeeds.
            return null;
        }
        finally
        {
            if (reader != null)
                reader.Close();
            if (stream != null)
                stream.Close();
        }
    }

    public void Export(String root, PlayList info, ContentList contents)    //DPF exporditakse CDJ-le
    {
        FileStream stream = null;
        BinaryWriter writer = null;
        Byte[] byteArray = null;

        this.playlistPath = root + PlaylistsFolder + info.Title.ToText() + ".dpf";
        this.tempPath = root + TempFolder + info.Title.ToText() + ".tmp";

        try
        {
            // Export needs an existing .dpf. Load replaces version, revision and entries from it,
            // and if Load throws, the catch returns before any .tmp is created.
            this.Load(this.playlistPath);

            stream = new FileStream(this.tempPath, FileMode.Create, FileAccess.Write);
            writer = new BinaryWriter(stream);

            writer.Write(ByteOrder.Swap((uint) this.version));
            writer.Write(ByteOrder.Swap((uint) this.revision));

            byteArray = info.Entries.GetBytes();
            // The label is cut or zero-padded to 49 bytes and followed by three zero bytes, giving
            // the same 60-byte prefix that Import reads. For example, a 10-byte label gives 10
            // label bytes, 39 zeros and then the 3 extra zeros.
            for (int index = 0; (index < 49); index++)
            {
                if (index < byteArray.Length)
                    writer.Write(byteArray[index]);
                else
                    writer.Write((Byte) 0);
            }

            writer.Write((Byte) 0);
            writer.Write((Byte) 0);
            writer.Write((Byte) 0);

            // Writes the entries just loaded from the .dpf, with contents passed along to the
            // EntryList method.
            this.entries.WriteEntriesResolved(writer, contents);
        }
        catch (Exception e)
        {
            string arg = "A fatal error occurred.\n";
            arg = arg + e.Message;
            MessageBox.Show(arg, "PlayList::Export Error");
            // The caller gets no result either way; a .tmp already opened is closed in finally
            // with whatever was written to it.
            return;
        }
        finally
        {
            if (writer != null)
                writer.Close();
            if (stream != null)
                stream.Close();
        }
    }

    public ushort AddContent(ContentInfo item)     //salvestusrea lisamine
    {
        // ushort.MaxValue is returned when AddEntry throws, so callers can tell failure from a real index.
        ushort num = ushort.MaxValue;

        try
        {
            // The record gets only the content's Id; its other fields keep whatever EntryRecord's
            // constructor gives them.
            EntryRecord record = new EntryRecord();
            record.EntryId = item.Id;
            num = this.entries.AddEntry(record);
        }
        catch (Exception e)
        {
            string arg = "A fatal error occurred.\n";
            arg = arg + e.Message;

            MessageBox.Show(arg, "PlayList::AddContent Error");
        }

        return num;
    }

    public ushort DeleteContent(ushort index)      //rea kustutamine
    {
        // ushort.MaxValue again marks failure, as in AddContent.
        ushort num = ushort.MaxValue;

        try
        {
            num = this.entries.RemoveEntryAt(index);
        }
        catch (Exception e)
        {
            string arg = "A fatal error occurred.\n";
            arg = arg + e.Message;

            MessageBox.Show(arg, "PlayList::DeleteContent Error");
        }

        return num;
    }

    public ushort MoveContent(ushort from, ushort to)    //rea liigutamine
    {
        ushort num = ushort.MaxValue;

        try
        {
            // MoveEntry is given the target first and the source second, the reverse of this
            // method's parameter order.
            num = this.entries.MoveEntry(to, from);
        }
        catch (Exception e)
        {
            string arg = "A fatal error occurred.\n";
            arg = arg + e.Message;

            MessageBox.Show(arg, "PlayList::MoveContent Error");
        }

        return num;
    }

    public ushort GetContents(ContentList contents)
    {
        // Failure returns 0 here, the same as an empty list. The list is cleared first so earlier
        // items are not mixed with the collected ones.
        ushort num = 0;

        try
        {
            contents.Clear();
            num = this.entries.CollectEntries(contents);
        }
        catch (Exception e)
        {
            string arg = "A fatal error occurred.\n";
            arg = arg + e.Message;

            MessageBox.Show(arg, "PlayList::GetContents Error");
        }

        return num;
    }

    /// <summary>
    /// Neither this method nor ContainsContent has a try block, so exceptions from EntryList reach
    /// the caller.
    /// </summary>
    public ushort GetCount()
    {
        return this.entries.GetEntryCount();
    }

    public bool ContainsContent(ushort id)
    {
        return this.entries.ContainsId(id);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Entries are released only on the Dispose() path; a call with disposing false does
        // nothing.
        if (disposing)
        {
            if (this.entries != null)
                this.entries.Dispose();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        // Called after the entries are released, so the runtime does not queue this object for
        // finalization.
        GC.SuppressFinalize(this);
    }
}
