/*
 * Keeps a content library and its play lists in fixed-capacity tables. Contents holds one entry
 * per content id, with handles into the string and value indexes, and PlayLists with PlayListItems
 * hold the play lists. AddContent, DeleteContent and EditContent keep those handles consistent by
 * passing a RemapSet between the index tables and Contents. RebuildIndexes sorts every index on a
 * worker thread and rewrites the stored handles to the sorted positions. Load and Save stream the
 * tables in one fixed order with a running checksum, and file names and folder paths are stored
 * after passing through a culture-chosen byte map.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

public class Database : IDisposable
{
	/* Field */
	public LinkTable Contents;

	/// <summary>
	/// Capacities and entry widths are set in CreateTables. Load and Save both read and write these
	/// tables in the order they are listed here, so adding a table means changing both methods the
	/// same way.
	/// </summary>
	public IdStringTable ContentIndex;
	public StringTable TitleIndex;
	public IdStringTable FileIndex;
	public StringTable ArtistIndex;
	public StringTable AlbumIndex;
	public MessageGroupTable KeywordTable;
	public ShortIndexTable GenreTable;
	public ShortIndexTable BpmTable;
	public PersonNameTable PlayLists;
	public RecordTable PlayListItems;

	/* Instance Variables */
	public string FilePath;
	/// <summary>
	/// Set by StartRebuild before the worker thread starts and cleared by RebuildIndexes after it
	/// releases its lock; callers read it through GetRebuildState.
	/// </summary>
	public bool IsRebuilding;
	/// <summary>
	/// Applied to file names and folder paths before they are stored or looked up. ByteUnmap must
	/// be its inverse, because GetContents restores text by passing stored bytes through ByteUnmap.
	/// Both tables are indexed by a byte value, so each needs at least 256 entries.
	/// </summary>
	public byte[] ByteMap;
	public byte[] ByteUnmap;

	/// <summary>
	/// Set by CanAddContent and CanAddPlayList and reset to the default value at the start of each
	/// check, so it describes only the latest check.
	/// </summary>
	public ErrorCode LastError;

	/// <summary>
	/// Tables are created before the byte tables are chosen. The choice depends on the current
	/// culture at construction time only, because nothing shown here reassigns ByteMap or ByteUnmap
	/// later.
	/// </summary>
	public Database()
	{
		this.CreateTables();
        if (CultureInfo.CurrentCulture.LCID == 1033)
		{
			this.ByteMap = CodeTables.UsMap;
            this.ByteUnmap = CodeTables.UsUnmap;
            Debug.WriteLine("US");
		}
		else
		{
			this.ByteMap = CodeTables.OtherMap;
            this.ByteUnmap = CodeTables.OtherUnmap;
            Debug.WriteLine("Not US");
		}
	}

	/// <summary>
	/// Reads a file written by Save, calling each table's Read in Save's order and summing the
	/// values they return. A checksum mismatch is only written to debug output and the tables keep
	/// whatever was read. Exceptions are shown in a message box rather than rethrown, so Load
	/// returns normally in every case.
	/// </summary>
	public void Load(string path)
	{
		FileStream fileStream = null;
		BinaryReader binaryReader = null;
        // The cursor in effect on entry is saved so that finally can restore it whether the read
        // succeeds or throws.
        Cursor current = Cursor.Current;
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			binaryReader = new BinaryReader(fileStream);
			uint num = binaryReader.ReadUInt32();
			uint sum;
			// This fixed header word enters the sum twice, once here and once between the two
			// table groups, matching the two additions Save makes.
			uint headerWord = 1048577u;
			sum = (this.Contents.Read(binaryReader) + headerWord);
			sum += this.ContentIndex.Read(binaryReader);
			sum += this.TitleIndex.Read(binaryReader);
			sum += this.FileIndex.Read(binaryReader);
			sum += this.ArtistIndex.Read(binaryReader);
			sum += this.AlbumIndex.Read(binaryReader);
			sum += this.KeywordTable.Read(binaryReader);
			sum += this.GenreTable.Read(binaryReader);
			sum += this.BpmTable.Read(binaryReader);
			// Consumes the header word that Save writes between the content tables and the play
			// list tables, which keeps the stream aligned; the value is replaced by the next read.
			uint checksum = binaryReader.ReadUInt32();
			sum += headerWord;
			sum += this.PlayLists.Read(binaryReader);
			sum += this.PlayListItems.Read(binaryReader);
            // The trailing checksum is stored byte-swapped, so it is swapped back before it is
            // compared with the computed sum.
            checksum = ByteOrder.Swap(binaryReader.ReadUInt32());
			if (checksum == sum)
			{
				Debug.WriteLine(string.Concat("Database::Load : OK : Sum = ", sum.ToString()) + ", CheckSum =  " + checksum.ToString());
			}
			else
			{
				Debug.WriteLine(string.Concat("Database::Load : NG : Sum = ", sum.ToString()) + ", CheckSum =  " + checksum.ToString());
			}
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::Load Error");
		}
		finally
		{
			if (binaryReader != null)
			{
				binaryReader.Close();
			}
			if (fileStream != null)
			{
				fileStream.Close();
			}
            // Runs even after a failed read, so lengths are clamped on whatever was loaded.
            this.Contents.ClampLengths();

            Cursor.Current = current;
		}
	}

	/// <summary>
	/// Overwrites path with the header word, the nine content tables, the header word again, the
	/// two play list tables, and finally the byte-swapped sum of every table's returned Write value
	/// plus the header word twice. Errors are shown in a message box and are not rethrown.
	/// </summary>
	public void Save(string path)
	{
		FileStream fileStream = null;
		BufferedStream bufferedStream = null;
		Cursor current = Cursor.Current;
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
			// A buffer of 10,000,000 bytes gathers the many small table writes before they reach
			// the file.
			bufferedStream = new BufferedStream(fileStream, 10000000);
			// The header word is written byte-swapped, while the unswapped constant is what enters
			// the sum; Load adds the same unswapped constant.
			byte[] array = BitConverter.GetBytes(ByteOrder.Swap(1048577u));
			bufferedStream.Write(array, 0, array.Length);
			uint sum;
			uint headerWord = 1048577u;
			sum = (this.Contents.Write(bufferedStream) + headerWord);
			sum += this.ContentIndex.Write(bufferedStream);
			sum += this.TitleIndex.Write(bufferedStream);
			sum += this.FileIndex.Write(bufferedStream);
			sum += this.ArtistIndex.Write(bufferedStream);
			sum += this.AlbumIndex.Write(bufferedStream);
			sum += this.KeywordTable.Write(bufferedStream);
			sum += this.GenreTable.Write(bufferedStream);
			sum += this.BpmTable.Write(bufferedStream);
            array = BitConverter.GetBytes(ByteOrder.Swap(1048577u));
			bufferedStream.Write(array, 0, array.Length);
			sum += headerWord;
			sum += this.PlayLists.Write(bufferedStream);
			sum += this.PlayListItems.Write(bufferedStream);
            array = BitConverter.GetBytes(ByteOrder.Swap(sum));
			bufferedStream.Write(array, 0, array.Length);
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::Save Error");
		}
		finally
		{
			if (bufferedStream != null)
			{
				bufferedStream.Flush();
				bufferedStream.Close();
			}
			if (fileStream != null)
			{
				fileStream.Close();
			}
			Cursor.Current = current;
            Debug.WriteLine("Database::Save (); Finished");
		}
	}

	/// <summary>
	/// Discards every table and creates new ones, so CreateTables also reloads the default
	/// keywords. The byte tables and LastError are left as they are.
	/// </summary>
	public void ClearAll()
	{
		try
		{
			this.ReleaseTables();
            this.CreateTables();
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::Clear Error");
		}
	}

    /// <summary>
    /// Returns the new content id, 65534 when CanAddContent refuses (LastError then names the full
    /// table), or 65535 when any step throws. A content Id of 65535 asks for the first unused slot,
    /// and any other Id is used as given.
    /// </summary>
    public ushort AddContent(ContentInfo content)
    {
        RemapSet remap = null;
        ushort id = ushort.MaxValue;
        // The error message reports the last step reached. For example, an exception thrown inside
        // TitleIndex.GetOrAdd is reported as Error Code = 5.
        short stage = 0;
        try
        {
            remap = new RemapSet();
            stage = 1;
            if (!this.CanAddContent(content))
            {
                return 65534;
            }
            stage = 2;
            ushort requestedId = content.Id;
            if (requestedId == ushort.MaxValue)
            {
                id = this.Contents.FindUnusedIndex();
            }
            else
            {
                id = requestedId;
            }
            stage = 3;
            // Keys are mapped with the byte map so lookups compare mapped bytes
            // throughout.
            ByteString keyBlock = new ByteString(13u);
            keyBlock.AssignText(content.FileName);
            this.MapBytes(keyBlock);
            stage = 4;
            // The 68-byte name block matches the ContentIndex width set in CreateTables. It is
            // stored unmapped, which is why GetContents reads ContentName back without unmapping
            // it.
            ByteString nameBlock = new ByteString(68u);
            nameBlock.AssignText(content.ContentName);
            // The id is narrowed to short for the index tables, so ids from 32768 up become
            // negative there; for example, 40000 becomes -25536.
            short contentId = (short)id;
            remap.ContentHandle = this.ContentIndex.Add(nameBlock, keyBlock, contentId);
            stage = 5;
            // The 239-byte block matches the TitleIndex width. Content items with the same folder
            // path share one TitleIndex row, because GetOrAdd returns the existing handle when the
            // mapped path is already present; this is why CanAddContent only demands room for a
            // new path.
            ByteString titleBlock = new ByteString(239u);
            titleBlock.AssignText(content.FolderPath);
            this.MapBytes(titleBlock);
            remap.TitleHandle = this.TitleIndex.GetOrAdd(titleBlock);
            stage = 6;
            remap.Group = content.Group;
            stage = 7;
            remap.FileHandle = this.FileIndex.Add(content.Title, contentId);
            stage = 8;
            remap.ArtistHandle = this.ArtistIndex.GetOrAdd(content.Artist);
            stage = 9;
            remap.AlbumHandle = this.AlbumIndex.GetOrAdd(content.Album);
            stage = 10;
            // The keyword is added with the value 1, whereas LoadDefaultKeywords adds the default
            // keywords with 0.
            remap.KeywordHandle = this.KeywordTable.Add(content.Keyword, 1);
            stage = 11;
            remap.GenreHandle = this.GenreTable.Add(content.GenreCode);
            stage = 12;
            // A Bpm of zero or less adds nothing to BpmTable, and BpmHandle keeps the value a new
            // RemapSet holds.
            if (content.Bpm > 0)
            {
                remap.BpmHandle = this.BpmTable.Add((short)content.Bpm);
            }
            stage = 13;
            // Other entries are relocated with the handles the tables just returned before
            // SetEntry stores those handles for id. DeleteContent uses the same Relocate after its
            // removals.
            this.Contents.Relocate(remap);
            stage = 14;
            this.Contents.SetEntry(remap, content.Length, id);
            stage = 15;
        }
        catch (Exception ex)
        {
            string text = "A fatal error occurred.\n";
            text = text + " Error Code = " + stage.ToString() + "\n FileName = " + content.ContentName + "\n FilePath = " + content.FilePath + "\n";
            text += ex.Message;
            MessageBox.Show(text, "Database::AddContent Error");
            return ushort.MaxValue;
        }
        return id;
    }

	/// <summary>
	/// Uses the same result codes as AddContent. The differences are that every table receives the
	/// content id directly, titles are added rather than shared through GetOrAdd, Contents.Relocate
	/// is not called, and no stage is reported on failure.
	/// </summary>
	public ushort AddContentEx(ContentInfo content)
	{
		RemapSet remap = null;
		ushort id = 65535;
		try
		{
			remap = new RemapSet();
			if (!this.CanAddContent(content))
			{
				return 65534;
			}
			ushort requestedId = content.Id;
			if (requestedId == 65535)
			{
				id = this.Contents.FindUnusedIndex();
			}
			else
			{
				id = requestedId;
			}
			ByteString keyBlock = new ByteString(13u);
			keyBlock.AssignText(content.FileName);
			this.MapBytes(keyBlock);
			ByteString nameBlock = new ByteString(68u);
			nameBlock.AssignText(content.ContentName);
			remap.ContentHandle = this.ContentIndex.Add(nameBlock, keyBlock, id);
			ByteString titleBlock = new ByteString(239u);
			titleBlock.AssignText(content.FolderPath);
			this.MapBytes(titleBlock);
			remap.TitleHandle = this.TitleIndex.Add(titleBlock, id);
			remap.Group = content.Group;
			remap.FileHandle = this.FileIndex.Add(content.Title, id);
			remap.ArtistHandle = this.ArtistIndex.Add(content.Artist, id);
			remap.AlbumHandle = this.AlbumIndex.Add(content.Album, id);
			remap.KeywordHandle = this.KeywordTable.Add(content.Keyword, 1, id);
			remap.GenreHandle = this.GenreTable.Add(content.GenreCode, id);
			if (content.Bpm > 0)
			{
				remap.BpmHandle = this.BpmTable.Add((short)content.Bpm, id);
			}
			this.Contents.SetEntry(remap, content.Length, id);
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text = text + " FileName = " + content.ContentName + "\n FilePath = " + content.FilePath + "\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::AddContentEx Error");
			return 65535;
		}
		return id;
	}

	/// <summary>
	/// Removes the entry for content.Id and the index rows it points to, returning that id, or
	/// 65535 if a step throws. Each table's Remove returns a handle that replaces the old one in
	/// remap, and Relocate then applies the whole set to the remaining entries.
	/// </summary>
	public ushort DeleteContent(ContentInfo content)
	{
		ushort id = content.Id;
		RemapSet remap = new RemapSet();
		// As in AddContent, stage is the last completed step named in the error text; a value of 0
		// means RemoveEntry itself threw.
		short stage = 0;
        try
		{
			// This call must come first, because the indexes used by the removals below are only
			// known once RemoveEntry has copied the entry's handles into remap.
			this.Contents.RemoveEntry(remap, id);
            stage = 1;
            remap.ContentHandle = this.ContentIndex.Remove(remap.ContentHandle.Index);
            stage = 2;
            remap.TitleHandle = this.TitleIndex.Remove(remap.TitleHandle.Index);
            stage = 3;
            remap.FileHandle = this.FileIndex.Remove(remap.FileHandle.Index);
            stage = 4;
            remap.ArtistHandle = this.ArtistIndex.Remove(remap.ArtistHandle.Index);
            stage = 5;
            remap.AlbumHandle = this.AlbumIndex.Remove(remap.AlbumHandle.Index);
            stage = 6;
            remap.KeywordHandle = this.KeywordTable.Remove(remap.KeywordHandle.Index);
            stage = 7;
            remap.GenreHandle = this.GenreTable.Remove(remap.GenreHandle.Index);
            stage = 8;
            remap.BpmHandle = this.BpmTable.Remove(remap.BpmHandle.Index);
            stage = 9;
            this.Contents.Relocate(remap);
            stage = 10;
        }
        catch (Exception ex)
        {
            string text = "A fatal error occurred.\n";
            text = text + " Error Code = " + stage.ToString() + "\n FileName = " + content.ContentName + "\n FilePath = " + content.FilePath + "\n";
            text += ex.Message;
            MessageBox.Show(text, "Database::DeleteContent Error");
            return ushort.MaxValue;
        }
        return id;
    }

	/// <summary>
	/// Deletes and re-adds content. Because content.Id is not changed, AddContent reuses the same
	/// id unless that Id is 65535. The result is AddContent's, so 65534 means the new data did not
	/// fit after the old rows were already removed. A null content returns 65535 and changes
	/// nothing.
	/// </summary>
	public ushort EditContent(ContentInfo content)
	{
		ushort num = 65535;
		try
		{
			if (content != null)
			{
				num = this.DeleteContent(content);
				num = this.AddContent(content);
			}
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text = text + " FileName = " + content.ContentName + "\n FilePath = " + content.FilePath + "\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::EditContent Error");
			return 65535;
		}
		return num;
	}

	/// <summary>
	/// IsRebuilding is set before Start, so a GetRebuildState call right after this returns true.
	/// The thread is neither kept nor joined, and completion shows only as IsRebuilding turning
	/// false.
	/// </summary>
	public void StartRebuild()
	{
		Thread thread = new Thread(new ThreadStart(this.RebuildIndexes));
		this.IsRebuilding = true;
		thread.Start();
	}

	/// <summary>
	/// After each index is sorted, every content entry's stored handle is rewritten to the new
	/// sorted position. RebuildMark is used as a per-entry "already rewritten" flag: 65535 means pending, 1
	/// means done, so an entry is not moved twice when a new position equals an old one still to be
	/// processed.
	/// </summary>
	public void RebuildIndexes()
    {
        // The lock on this instance is held from here until just before IsRebuilding is cleared.
        Monitor.Enter(this);

        // All indexes are sorted first. The passes below rely on each sorted position still
        // reporting, through GetContentId, which content id it belongs to.
        this.ContentIndex.Sort();
        this.TitleIndex.Sort();
        this.FileIndex.Sort();
        this.ArtistIndex.Sort();
        this.AlbumIndex.Sort();
        this.KeywordTable.Sort();
        this.GenreTable.Sort();
        this.BpmTable.Sort();
        this.MarkRelocations(65535);
		// For each sorted position i that holds a content id, the entry's old handle is read and
		// every pending entry with that old handle moves to i. For example, if position 0 now
		// holds content 7, whose ContentHandle was 3, entries with handle 3 get 0 and mark 1, so a
		// later position whose old handle is 0 cannot move them again.
		for (int i = 0; i < this.ContentIndex.GetCapacity(); i++)
		{
			ushort num = (ushort)i;
			if (this.ContentIndex.GetContentId(num) != 65535)
			{
				ushort num2 = this.Contents.Entries[(int)this.ContentIndex.GetContentId(num)].ContentHandle;
				// Every position scans the whole Contents capacity, so at the capacities in
				// CreateTables this pass can make up to 50000 × 50000 comparisons.
				for (int j = 0; j < this.Contents.GetCapacity(); j++)
				{
					if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].ContentHandle == num2)
					{
						this.Contents.Entries[j].ContentHandle = num;
						this.Contents.Entries[j].RebuildMark = 1;
					}
				}
			}
		}
        this.MarkRelocations(65535);
		// Several entries may share one title row, so every pending entry with the same old handle
		// moves to position k together.
		for (int k = 0; k < this.TitleIndex.GetCount(); k++)
		{
			ushort num = (ushort)k;
			ushort num2 = this.Contents.Entries[(int)this.TitleIndex.GetContentId(num)].TitleHandle;
			for (int j = 0; j < this.Contents.GetCapacity(); j++)
			{
				if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].TitleHandle == num2)
				{
					this.Contents.Entries[j].TitleHandle = num;
					this.Contents.Entries[j].RebuildMark = 1;
				}
			}
		}
		// Marks are reset to pending before each further pass so that every entry can move once
		// per index. This loop does the same as MarkRelocations(65535).
		foreach (FileHeader current in this.Contents.Entries)
		{
			current.RebuildMark = 65535;
		}
		for (int l = 0; l < this.FileIndex.GetCapacity(); l++)
		{
			ushort num = (ushort)l;
			if (this.FileIndex.GetContentId(num) != 65535)
			{
				ushort num2 = this.Contents.Entries[(int)this.FileIndex.GetContentId(num)].FileHandle;
				for (int j = 0; j < this.Contents.GetCapacity(); j++)
				{
					if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].FileHandle == num2)
					{
						this.Contents.Entries[j].FileHandle = num;
						this.Contents.Entries[j].RebuildMark = 1;
					}
				}
			}
		}
		foreach (FileHeader current2 in this.Contents.Entries)
		{
			current2.RebuildMark = 65535;
		}
		for (int m = 0; m < this.ArtistIndex.GetCount(); m++)
		{
			ushort num = (ushort)m;
			ushort num2 = this.Contents.Entries[(int)this.ArtistIndex.GetContentId(num)].ArtistHandle;
			for (int j = 0; j < this.Contents.GetCapacity(); j++)
			{
				if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].ArtistHandle == num2)
				{
					this.Contents.Entries[j].ArtistHandle = num;
					this.Contents.Entries[j].RebuildMark = 1;
				}
			}
		}
		foreach (FileHeader current3 in this.Contents.Entries)
		{
			current3.RebuildMark = 65535;
		}
		for (int n = 0; n < this.AlbumIndex.GetCount(); n++)
		{
			ushort num = (ushort)n;
			ushort num2 = this.Contents.Entries[(int)this.AlbumIndex.GetContentId(num)].AlbumHandle;
			for (int j = 0; j < this.Contents.GetCapacity(); j++)
			{
				if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].AlbumHandle == num2)
				{
					this.Contents.Entries[j].AlbumHandle = num;
					this.Contents.Entries[j].RebuildMark = 1;
				}
			}
		}
		foreach (FileHeader current4 in this.Contents.Entries)
		{
			current4.RebuildMark = 65535;
		}
		for (int num3 = 0; num3 < this.KeywordTable.GetCount(); num3++)
		{
			ushort num = (ushort)num3;
			// Positions whose content id reads 65535 have no owning entry and are skipped.
			// LoadDefaultKeywords adds rows this way, passing 65535 as the id argument.
			if (this.KeywordTable.GetContentId(num) != 65535)
			{
				ushort num2 = this.Contents.Entries[(int)this.KeywordTable.GetContentId(num)].KeywordHandle;
				for (int j = 0; j < this.Contents.GetCapacity(); j++)
				{
					if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].KeywordHandle == num2)
					{
						this.Contents.Entries[j].KeywordHandle = num;
						this.Contents.Entries[j].RebuildMark = 1;
					}
				}
			}
		}
		foreach (FileHeader current5 in this.Contents.Entries)
		{
			current5.RebuildMark = 65535;
		}
		for (int num4 = 0; num4 < this.GenreTable.GetCount(); num4++)
		{
			ushort num = (ushort)num4;
			ushort num2 = this.Contents.Entries[(int)this.GenreTable.GetContentId(num)].GenreHandle;
			for (int j = 0; j < this.Contents.GetCapacity(); j++)
			{
				if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].GenreHandle == num2)
				{
					this.Contents.Entries[j].GenreHandle = num;
					this.Contents.Entries[j].RebuildMark = 1;
				}
			}
		}
		foreach (FileHeader current6 in this.Contents.Entries)
		{
			current6.RebuildMark = 65535;
		}
		for (int num5 = 0; num5 < this.BpmTable.GetCount(); num5++)
		{
			ushort num = (ushort)num5;
			ushort num2 = this.Contents.Entries[(int)this.BpmTable.GetContentId(num)].BpmHandle;
			for (int j = 0; j < this.Contents.GetCapacity(); j++)
			{
				if (this.Contents.Entries[j].RebuildMark == 65535 && this.Contents.Entries[j].BpmHandle == num2)
				{
					this.Contents.Entries[j].BpmHandle = num;
					this.Contents.Entries[j].RebuildMark = 1;
				}
			}
		}
        // RebuildMark is reset to 0 once all handles are rewritten.
        this.MarkRelocations(0);
		Monitor.Exit(this);
		// This is cleared only after the lock is released, so a caller polling GetRebuildState
		// sees false only once the rebuild has finished.
		this.IsRebuilding = false;
	}

	/// <summary>
	/// Rebuilds content records from every used slot; titles and values are copied, then mapped back
	/// with the inverse byte map, so the stored bytes stay mapped.
	/// </summary>
	public ushort GetContents(ContentList contents)
	{
		RemapSet remap = null;
		ushort count = 0;
		try
		{
			remap = new RemapSet();
            // The list is cleared first, so the returned count equals its new length. If an
            // exception stops the loop, the count reached so far is returned.
            contents.Clear();
			for (int i = 0; i < this.Contents.GetCapacity(); i++)
			{
				ushort num = (ushort)i;
				this.Contents.ExtractEntry(remap, num);
				// A ContentHandle index of 65535 marks an unused slot in Contents.
				if (remap.ContentHandle.Index != 65535)
				{
					ByteString title = this.TitleIndex.GetKey(remap.TitleHandle.Index);
					ByteString value = this.ContentIndex.GetValue(remap.ContentHandle.Index);
					ByteString titleCopy = new ByteString();
					titleCopy.AssignFrom(title);
					this.UnmapBytes(titleCopy);
					ByteString valueCopy = new ByteString();
					valueCopy.AssignFrom(value);
					this.UnmapBytes(valueCopy);
					// The two constructor arguments are the folder path from TitleIndex and the
					// file name stored as the ContentIndex value, both unmapped.
					ContentInfo content = new ContentInfo(titleCopy.ToText(), valueCopy.ToText());
					content.ContentName = this.ContentIndex.GetKey(remap.ContentHandle.Index).ToText();
					content.Id = num;
					// Id is the slot position in Contents, the same value AddContent returned for
					// this entry.
					content.Length = this.Contents.GetLength(num);
					content.Title.AssignFrom(this.FileIndex.GetKey(remap.FileHandle.Index));
					content.Artist.AssignFrom(this.ArtistIndex.GetKey(remap.ArtistHandle.Index));
					content.Album.AssignFrom(this.AlbumIndex.GetKey(remap.AlbumHandle.Index));
					content.Keyword.AssignFrom(this.KeywordTable.GetKey(remap.KeywordHandle.Index));
					// A stored -1 means no genre or BPM was recorded, so the content keeps its
					// default.
					if (this.GenreTable.GetValue(remap.GenreHandle.Index) != -1)
					{
						content.GenreCode = this.GenreTable.GetValue(remap.GenreHandle.Index);
					}
					if (this.BpmTable.GetValue(remap.BpmHandle.Index) != -1)
					{
						content.Bpm = this.BpmTable.GetValue(remap.BpmHandle.Index);
					}
					contents.Add(content);
					count += 1;
				}
			}
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::GetContents Error");
		}
        return count;
    }

	/// <summary>
	/// Counts used Contents slots with the same test GetContents applies, without building records.
	/// If an exception is shown, the count reached so far is returned.
	/// </summary>
	public ushort GetContentsCount()
	{
		ushort num = 0;
		try
		{
            RemapSet remap = new RemapSet();
            for (int i = 0; i < this.Contents.GetCapacity(); i++)
            {
                ushort num2 = (ushort)i;
                this.Contents.ExtractEntry(remap, num2);
                if (remap.ContentHandle.Index != 65535)
                {
                    num += 1;
                }
            }
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::GetContentsCnt Error");
		}
		return num;
	}

	/// <summary>
	/// Gives the same slot AddContent would choose for an Id of 65535, as long as nothing is added
	/// in between.
	/// </summary>
	public ushort GetNextContentId()
	{
		return this.Contents.FindUnusedIndex();
	}

	/// <summary>
	/// Appends a 50-byte copy of every non-empty KeywordTable key, default keywords included, to
	/// keywords without clearing it. Returns how many keys were appended, or 0 for a null list.
	/// </summary>
	public ushort GetKeywords(List<ByteString> keywords)
	{
		ushort num = 0;
		if (keywords != null)
		{
			for (int i = 0; i < this.KeywordTable.GetCapacity(); i++)
			{
				ushort num2 = (ushort)i;
				if (!this.KeywordTable.GetKey(num2).IsEmpty())
				{
					ByteString item = new ByteString(50u);
					item.AssignFrom(this.KeywordTable.GetKey(num2));
					keywords.Add(item);
					num += 1;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the play list's slot, or 65535 when CanAddPlayList refuses or a step throws; unlike
	/// AddContent, there is no separate 65534 code. Entries text that is already stored in
	/// PlayListItems reuses the existing record.
	/// </summary>
	public ushort AddPlayList(PlayList playList)
	{
		ushort num = 65535;
		Slot slot = null;
		try
		{
			slot = new Slot();
			if (!this.CanAddPlayList())
			{
				return 65535;
			}
			ushort id = playList.Id;
			if (id == 65535)
			{
				num = this.PlayLists.FindEmpty();
			}
			else
			{
				num = id;
			}
			slot = this.PlayListItems.AddRecord(playList.Entries);
			// PlayListItems re-sorts on insert, so the item indexes of existing play lists are
			// shifted by the returned slot before the new play list is added.
			this.PlayLists.ShiftIndices(slot);
			num = this.PlayLists.Add(playList.Title, slot, num).Index;
		}
		catch (Exception ex)
		{
            string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::AddPlayList Error");
			return 65535;
		}
		return num;
	}

	/// <summary>
	/// Remove fills slot with the play list's items index, which RemoveRecord then blanks. The
	/// returned slot, with Change -1 when a record was removed, shifts the remaining play lists'
	/// item indexes. Returns playList.Id, or 65535 if a step throws.
	/// </summary>
	public ushort DeletePlayList(PlayList playList)
	{
		ushort id = playList.Id;
		Slot slot = null;
		try
		{
            slot = new Slot();
            this.PlayLists.Remove(slot, id);
			slot = this.PlayListItems.RemoveRecord(slot.Index);
            this.PlayLists.ShiftIndices(slot);
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::DeletePlayList Error");
			return 65535;
		}
		return id;
	}

	/// <summary>
	/// Id is set to 65535 so that AddPlayList picks an empty slot, which may differ from the old
	/// one. The new slot is returned, and playList.Id stays 65535 afterwards.
	/// </summary>
	public ushort EditPlayList(PlayList playList)
	{
		ushort num = 65535;
		try
		{
			this.DeletePlayList(playList);
			playList.Id = 65535;
			num = this.AddPlayList(playList);
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::EditPlayList Error");
			return 65535;
		}
		return num;
	}

	/// <summary>
	/// Rebuilds playLists from every slot that has a non-empty title, using the slot position as
	/// Id. An items index of 65535 yields empty Entries, because GetRecordData returns a fresh
	/// empty block.
	/// </summary>
	public ushort GetPlayLists(PlayListCollection playLists)
	{
		ushort num = 0;
		try
		{
			playLists.Clear();
			for (int i = 0; i < this.PlayLists.GetCapacity(); i++)
			{
				ushort num2 = (ushort)i;
				if (!this.PlayLists.GetKey(num2).IsEmpty())
				{
					PlayList playList = new PlayList();
					playList.Id = num2;
					playList.Title.AssignFrom(this.PlayLists.GetKey(num2));
					playList.Entries.AssignFrom(this.PlayListItems.GetRecordData(this.PlayLists.GetItemsIndex(num2)));
					playLists.Add(playList);
					num += 1;
				}
			}
		}
		catch (Exception ex)
		{
			string text = "A fatal error occurred.\n";
			text += ex.Message;
			MessageBox.Show(text, "Database::GetPlayLists Error");
		}
		return num;
	}

	/// <summary>
	/// Appends a 50-byte copy of each non-empty PlayListItems record to names without clearing it,
	/// and returns how many records were added.
	/// </summary>
	public ushort GetPlayListNames(List<ByteString> names)
	{
		ushort num = 0;
		if (names != null)
		{
			for (int i = 0; i < this.PlayListItems.GetCapacity(); i++)
			{
				ushort num2 = (ushort)i;
				if (!this.PlayListItems.GetRecordData(num2).IsEmpty())
				{
					ByteString item = new ByteString(50u);
					item.AssignFrom(this.PlayListItems.GetRecordData(num2));
					names.Add(item);
					num += 1;
				}
			}
		}
		return num;
	}

	/* Status */
	public bool GetRebuildState()
	{
		return this.IsRebuilding;
	}

	/* Status */
	public ErrorCode GetLastError()
	{
		return this.LastError;
	}

	/// <summary>
	/// Checks room only for tables that would need a new row; an existing title, genre or BPM
	/// needs none. LastError is reset first so a true result leaves no stale code.
	/// </summary>
	private bool CanAddContent(ContentInfo content)
	{
        this.LastError = default(ErrorCode);

		if (!this.Contents.HasRoom())
		{
			this.LastError = ErrorCode.IDS_E_DATABASE_FULL;
			return false;
		}
		// The path is built and mapped exactly as AddContent builds it, so Find compares the same
		// bytes that TitleIndex holds.
		ByteString titleBlock = new ByteString(239u);
		titleBlock.AssignText(content.FolderPath);
		this.MapBytes(titleBlock);
		if (this.TitleIndex.Find(titleBlock) == 65535 && !this.TitleIndex.HasRoom())
		{
			this.LastError = ErrorCode.IDS_E_TITLE_DIC_FULL;
			return false;
		}
		if (this.GenreTable.FindByValue(content.GenreCode) == 65535 && !this.GenreTable.HasRoom())
		{
			this.LastError = ErrorCode.IDS_E_LABEL_DIC_FULL;
			return false;
		}
		if (this.BpmTable.FindByValue(content.Bpm) == 65535 && !this.BpmTable.HasRoom())
		{
			this.LastError = ErrorCode.IDS_E_ARTIST_DIC_FULL;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Both the play list table and the record table must have a free row, even when the entries
	/// text is already stored and would be reused.
	/// </summary>
	private bool CanAddPlayList()
	{
        this.LastError = default(ErrorCode);

		if (!this.PlayLists.HasRoom())
		{
			this.LastError = ErrorCode.IDS_E_PLAYLIST_FULL;
			return false;
		}
		if (!this.PlayListItems.HasRoom())
		{
			this.LastError = ErrorCode.IDS_E_PLAYLIST_TABLE_FULL;
			return false;
		}
		return true;
	}

	/// <summary>
	/// The widths 68 and 239 match the blocks AddContent builds for content names and folder paths.
	/// Default keywords are loaded right after KeywordTable is created, so a new or cleared
	/// database already holds them.
	/// </summary>
	private void CreateTables()
	{
		this.Contents = new LinkTable(50000);
        this.ContentIndex = new IdStringTable(50000, 68);
        this.TitleIndex = new StringTable(5000, 239);
		this.FileIndex = new IdStringTable(50000, 32);
        this.ArtistIndex = new StringTable(20000, 31);
		this.AlbumIndex = new StringTable(10000, 31);
		this.KeywordTable = new MessageGroupTable(500);
		this.GenreTable = new ShortIndexTable(200);
		this.BpmTable = new ShortIndexTable(6000);
		this.LoadDefaultKeywords();
		this.PlayLists = new PersonNameTable(1000);
        this.PlayListItems = new RecordTable(1000);
	}

	/// <summary>
	/// Disposes only the tables that implement IDisposable and leaves the fields pointing at them.
	/// It must therefore be followed by CreateTables, as in ClearAll, or by no further use, as in
	/// Dispose.
	/// </summary>
	private void ReleaseTables()
	{
		IDisposable iDisposable = this.Contents as IDisposable;
		if (iDisposable != null)
		{
			iDisposable.Dispose();
		}
		IDisposable iDisposable2 = this.ContentIndex as IDisposable;
		if (iDisposable2 != null)
		{
			iDisposable2.Dispose();
		}
		IDisposable iDisposable3 = this.TitleIndex as IDisposable;
		if (iDisposable3 != null)
		{
			iDisposable3.Dispose();
		}
		IDisposable iDisposable4 = this.FileIndex as IDisposable;
		if (iDisposable4 != null)
		{
			iDisposable4.Dispose();
		}
		IDisposable iDisposable5 = this.ArtistIndex as IDisposable;
		if (iDisposable5 != null)
		{
			iDisposable5.Dispose();
		}
		IDisposable iDisposable6 = this.AlbumIndex as IDisposable;
		if (iDisposable6 != null)
		{
			iDisposable6.Dispose();
		}
		IDisposable iDisposable7 = this.KeywordTable as IDisposable;
		if (iDisposable7 != null)
		{
			iDisposable7.Dispose();
		}
		IDisposable iDisposable8 = this.GenreTable as IDisposable;
		if (iDisposable8 != null)
		{
			iDisposable8.Dispose();
		}
		IDisposable iDisposable9 = this.BpmTable as IDisposable;
		if (iDisposable9 != null)
		{
			iDisposable9.Dispose();
		}
		IDisposable iDisposable10 = this.PlayLists as IDisposable;
		if (iDisposable10 != null)
		{
			iDisposable10.Dispose();
		}
		IDisposable iDisposable11 = this.PlayListItems as IDisposable;
		if (iDisposable11 != null)
		{
			iDisposable11.Dispose();
		}
	}

	/// <summary>
	/// Each default keyword is added with 0 and 65535 as its other arguments, where AddContent
	/// passes 1. KeywordTable is re-sorted after every addition, not once at the end.
	/// </summary>
	private void LoadDefaultKeywords()
	{
		string[] keywords = Defaults.Keywords;
		for (int i = 0; i < keywords.Length; i++)
		{
			string value = keywords[i];
			ByteString block = new ByteString(50u);
			block.AssignText(value);
			this.KeywordTable.Add(block, 0, 65535);
			this.KeywordTable.Sort();
		}
	}

	/// <summary>
	/// RebuildIndexes passes 65535 to mark entries as pending and 0 once all passes are done.
	/// </summary>
	private void MarkRelocations(ushort marker)
	{
		foreach (FileHeader current in this.Contents.Entries)
		{
			current.RebuildMark = marker;
		}
	}

	/// <summary>
	/// Replaces each byte b in the array from GetBytes with ByteMap[b], so calling it twice on one
	/// block maps that block twice.
	/// </summary>
	private void MapBytes(ByteString block)
	{
		byte[] array = block.GetBytes();
		for (int num = 0; num < array.Length; num++)
		{
			array[num] = this.ByteMap[array[num]];
		}
	}

	/// <summary>
	/// This is the inverse step of MapBytes: if ByteMap[b] is m, then ByteUnmap[m] must be b for
	/// GetContents to return the original text.
	/// </summary>
	private void UnmapBytes(ByteString block)
	{
		byte[] array = block.GetBytes();
		for (int num = 0; num < array.Length; num++)
		{
			array[num] = this.ByteUnmap[array[num]];
		}
	}

	/// <summary>
	/// Tables are released only when disposing is true, as it is when Dispose calls this; false
	/// does nothing.
	/// </summary>
	protected virtual void DisposeCore(bool disposing)
	{
		if (disposing)
		{
			this.ReleaseTables();
		}
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}
}
