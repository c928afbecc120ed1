/*
 * Exercises Database through its public add, edit, delete, list, rebuild, save and load calls,
 * reading tracks and play lists back as flat strings so that whole records compare in one
 * assertion. Other tests drive the table types directly, showing that a full table refuses an add
 * and a cleared one starts again at index 0. They also check the sort-key builder and how shared
 * index rows are counted and released.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public class DatabaseTests
{
    /// <summary>
    /// Every track gets length 75 × 180 = 13500, which the listings assert; genre and BPM default
    /// to -1.
    /// </summary>
    static ContentInfo Track(string file, string title, string artist, short genre = -1, int bpm = -1)
    {
        var track = new ContentInfo("MUSIC", file);
        track.ContentName = title;
        track.Length = 75u * 180;
        track.GenreCode = genre;
        track.Bpm = bpm;
        track.Title.AssignText(title);
        track.Artist.AssignText(artist);
        track.Album.AssignText("Album of " + artist);
        track.Keyword.AssignText("Dance");
        return track;
    }

    /// <summary>
    /// Maps each file name to "folder/title/artist/length/bpm", so two databases compare equal only
    /// when all those fields match; ToDictionary throws if a file name is listed twice.
    /// </summary>
    static Dictionary<string, string> Listed(Database db)
    {
        var list = new ContentList();
        db.GetContents(list);
        return list.ToDictionary(c => c.FileName, c => c.FolderPath + "/" + c.Title.ToText() + "/" + c.Artist.ToText() + "/" + c.Length + "/" + c.Bpm);
    }

    /// <summary>
    /// Keeps GetPlayLists' order, so assertions check ids and ordering as well as titles.
    /// </summary>
    static string[] PlayListTitles(Database db)
    {
        var lists = new PlayListCollection();
        db.GetPlayLists(lists);
        return lists.Select(p => p.Id + ":" + p.Title.ToText() + ":" + p.Entries.ToText()).ToArray();
    }

    static PlayList NewPlayList(string title, string entries)
    {
        var list = new PlayList();
        list.Title.AssignText(title);
        list.Entries.AssignText(entries);
        return list;
    }

    [Fact]
    public void TracksAreAddedEditedDeletedAndListed()
    {
        var db = new Database();
        ContentInfo a = Track("A.MP3", "Song A", "The Shared");
        // The returned id is stored on the object because EditContent and DeleteContent find the
        // track by it.
        a.Id = db.AddContent(a);
        db.AddContent(Track("B.MP3", "Song B", "The Shared", 3, 1200));
        ContentInfo c = Track("C.MP3", "Song C", "Solo");
        c.Id = db.AddContent(c);
        c.Title.AssignText("Song C2");
        Assert.Equal(c.Id, db.EditContent(c));
        Assert.Equal(a.Id, db.DeleteContent(a));

        var tracks = Listed(db);
        Assert.Equal(new[] { "B.MP3", "C.MP3" }, tracks.Keys.OrderBy(k => k));
        Assert.Equal("MUSIC/Song B/The Shared/13500/1200", tracks["B.MP3"]);
        Assert.Equal("MUSIC/Song C2/Solo/13500/-1", tracks["C.MP3"]);
        Assert.Equal(2, db.GetContentsCount());
        // A's freed id is the next one handed out, so deleted ids are reused.
        Assert.Equal(a.Id, db.GetNextContentId());
        var keywords = new List<ByteString>();
        // All three tracks carried "Dance", yet only one keyword is counted, so a shared keyword
        // is stored once.
        Assert.Equal(1, db.GetKeywords(keywords));
        Assert.Equal("Dance", keywords[0].ToText());
    }

    [Fact]
    public void BulkAddedTracksKeepTheirValuesThroughARebuild()
    {
        var db = new Database();
        db.AddContentEx(Track("Z.MP3", "Zulu", "Zed", 9, 1300));
        db.AddContentEx(Track("M.MP3", "Mike", "Mid", 5));
        db.AddContentEx(Track("A.MP3", "Alpha", "Abba", 1, 900));
        db.StartRebuild();
        // StartRebuild returns before the work ends, so the loop polls GetRebuildState until it
        // reports false.
        while (db.GetRebuildState())
        {
            Thread.Sleep(10);
        }

        // The tracks went in in reverse order; after the rebuild the artist index begins with
        // "Abba" and the genre table with 1, so both are sorted.
        Assert.Equal("Abba", db.ArtistIndex.GetKey(0).ToText());
        Assert.Equal(1, db.GenreTable.GetValue(0));
        var tracks = Listed(db);
        Assert.Equal("MUSIC/Zulu/Zed/13500/1300", tracks["Z.MP3"]);
        Assert.Equal("MUSIC/Mike/Mid/13500/-1", tracks["M.MP3"]);
        Assert.Equal("MUSIC/Alpha/Abba/13500/900", tracks["A.MP3"]);
    }

    [Fact]
    public void PlayListsAreAddedEditedDeletedAndListed()
    {
        var db = new Database();
        db.AddPlayList(NewPlayList("Zed", "ZED.DPF"));
        ushort alpha = db.AddPlayList(NewPlayList("Alpha", "ALPHA.DPF"));
        // Zed went in first, yet Alpha holds id 0 and Zed holds 1, so play-list ids follow title
        // order.
        Assert.Equal(new[] { "0:Alpha:ALPHA.DPF", "1:Zed:ZED.DPF" }, PlayListTitles(db));

        PlayList zed = NewPlayList("Middle", "ZED.DPF");
        zed.Id = 1;
        Assert.Equal(1, db.EditPlayList(zed));
        Assert.Equal(new[] { "0:Alpha:ALPHA.DPF", "1:Middle:ZED.DPF" }, PlayListTitles(db));

        PlayList gone = new PlayList();
        // Only the Id is needed to delete; the remaining list then moves down to id 0.
        gone.Id = alpha;
        db.DeletePlayList(gone);
        Assert.Equal(new[] { "0:Middle:ZED.DPF" }, PlayListTitles(db));
        var names = new List<ByteString>();
        Assert.Equal(1, db.GetPlayListNames(names));
        Assert.Equal("ZED.DPF", names[0].ToText());
    }

    [Fact]
    public void ASavedDatabaseLoadsBackWithAMatchingChecksum()
    {
        var db = new Database();
        db.AddContent(Track("A.MP3", "Song A", "Artist A", 2, 1250));
        db.AddContent(Track("B.MP3", "Song B", "Artist B"));
        db.AddPlayList(NewPlayList("Set", "SET.DPF"));
        string path = Path.Combine(Path.GetTempPath(), "db-" + Path.GetRandomFileName());
        db.Save(path);

        var log = new StringWriter();
        var listener = new TextWriterTraceListener(log);
        // Load writes its checksum result through Trace, so a listener captures it; removing the
        // listener in finally keeps it from collecting other tests' output.
        Trace.Listeners.Add(listener);
        var loaded = new Database();
        try
        {
            loaded.Load(path);
        }
        finally
        {
            Trace.Listeners.Remove(listener);
            File.Delete(path);
        }
        Assert.Contains("Database::Load : OK", log.ToString());
        Assert.Equal(Listed(db), Listed(loaded));
        Assert.Equal(PlayListTitles(db), PlayListTitles(loaded));
    }

    [Fact]
    public void ListingTracksLeavesTheStoredKeysMapped()
    {
        var db = new Database();
        // A map that swaps 'A' and 'Q' is its own inverse.
        byte[] map = Enumerable.Range(0, 256).Select(b => (byte)(b == 'A' ? 'Q' : b == 'Q' ? 'A' : b)).ToArray();
        // Both maps are the same swap; listing twice and then reading the index shows that listing
        // unmaps a copy, while the stored key stays "Q.MP3".
        db.ByteMap = map;
        db.ByteUnmap = map;
        db.AddContent(Track("A.MP3", "Song A", "Artist A"));
        Assert.Equal(new[] { "A.MP3" }, Listed(db).Keys);
        Assert.Equal(new[] { "A.MP3" }, Listed(db).Keys);
        Assert.Equal("Q.MP3", db.ContentIndex.GetValue(0).ToText());
    }

    [Fact]
    public void AFullTableRefusesAnUnsortedAdd()
    {
        var artists = new StringTable(2, 31);
        var keywords = new MessageGroupTable(2);
        foreach (string name in new[] { "A", "B" })
        {
            artists.Add(new ByteString(name), 0);
            keywords.Add(new ByteString(name), 1, 0);
        }
        // Both tables of capacity 2 are full, so the add of "C" is refused: index 65535, change 0
        // and an unchanged count.
        Slot artist = artists.Add(new ByteString("C"), 0);
        Slot keyword = keywords.Add(new ByteString("C"), 1, 0);
        Assert.Equal(new[] { 65535, 0, 2 }, new[] { artist.Index, artist.Change, artists.GetCount() });
        Assert.Equal(new[] { 65535, 0, 2 }, new[] { keyword.Index, keyword.Change, keywords.GetCount() });
    }

    [Fact]
    public void AClearedTableTakesNewRecords()
    {
        var titles = new StringTable(3, 31);
        var keywords = new MessageGroupTable(3);
        var genres = new ShortIndexTable(3);
        var names = new IdStringTable(3, 32);
        var playLists = new PersonNameTable(3);
        var items = new RecordTable(3);
        var contents = new LinkTable(3);
        // RecordTable is emptied through Reset; after clearing, each first add must land at index
        // 0, and every backing list still holds 3 entries.
        titles.Clear();
        keywords.Clear();
        genres.Clear();
        names.Clear();
        playLists.Clear();
        items.Reset();
        contents.Clear();
        Assert.Equal(0, titles.GetOrAdd(new ByteString("Song")).Index);
        Assert.Equal(0, keywords.Add(new ByteString("Dance"), 1).Index);
        Assert.Equal(0, genres.Add((short)4).Index);
        Assert.Equal(0, names.Add(new ByteString("Song"), (short)0).Index);
        Assert.Equal(0, playLists.Add(new ByteString("Set"), items.AddRecord(new ByteString("SET.DPF")), 0).Index);
        Assert.Equal(0, contents.FindUnusedIndex());
        Assert.Equal(new[] { 3, 3, 3, 3, 3, 3, 3 }, new[] { titles.Entries.Count, keywords.Groups.Count, genres.Indexes.Count,
            names.Strings.Count, playLists.Names.Count, items.Records.Count, contents.Entries.Count });
    }

    /// <summary>
    /// Leading spaces and a leading "The", "a" or "An" are dropped and the rest is upper-cased;
    /// inner spaces go too ("Ant Music" becomes "ANTMUSIC"), while "Thematic" and "Ant" show that
    /// an article is only removed as a whole word.
    /// </summary>
    [Theory]
    [InlineData("The Beatles", "BEATLES")]
    [InlineData("  the end", "END")]
    [InlineData("a day", "DAY")]
    [InlineData("An Apple", "APPLE")]
    [InlineData("Ant Music", "ANTMUSIC")]
    [InlineData("Thematic", "THEMATIC")]
    public void SortKeysDropALeadingArticleAndFoldCase(string name, string key)
    {
        Assert.Equal(key, SortKeyBuilder.BuildSortKey(new ByteString(name), 31).ToText());
    }

    /// <summary>
    /// Row counts of the six tables a track feeds: title, artist, album, keyword, genre and BPM.
    /// </summary>
    static int[] SharedRows(Database db)
    {
        return new[] { db.TitleIndex.GetCount(), db.ArtistIndex.GetCount(), db.AlbumIndex.GetCount(),
            db.KeywordTable.GetCount(), db.GenreTable.GetCount(), db.BpmTable.GetCount() };
    }

    [Fact]
    public void SharedIndexRowsStayUntilTheirLastTrackIsDeleted()
    {
        var db = new Database();
        ContentInfo a = Track("A.MP3", "Song A", "Shared", 4, 1000);
        ContentInfo b = Track("B.MP3", "Song B", "Shared", 4, 1000);
        a.Id = db.AddContent(a);
        b.Id = db.AddContent(b);
        db.DeleteContent(a);
        // The two tracks share everything but the title, so after A goes one row is left in each
        // table, and deleting B empties all six.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, SharedRows(db));
        db.DeleteContent(b);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, SharedRows(db));
    }

    [Fact]
    public void AFullTableRefusesTheAddAndTellsWhich()
    {
        var db = new Database();
        for (short genre = 0; genre < 200; genre++)
        {
            db.AddContent(Track("G" + genre + ".MP3", "Song " + genre, "Artist", genre));
        }
        // The 200 genres above fill the genre table; a 201st is refused with 65534 and
        // IDS_E_LABEL_DIC_FULL.
        Assert.Equal(65534, db.AddContent(Track("NEW.MP3", "New", "Artist", 200)));
        Assert.Equal(ErrorCode.IDS_E_LABEL_DIC_FULL, db.GetLastError());
        // A genre already in the table needs no new row.
        Assert.NotEqual(65534, db.AddContent(Track("OLD.MP3", "Old", "Artist", 7)));
        // A successful add resets the last error to None.
        Assert.Equal(ErrorCode.None, db.GetLastError());

        for (int i = 0; i < 1000; i++)
        {
            db.AddPlayList(NewPlayList("List " + i, "L" + i + ".DPF"));
        }
        // 1000 play lists fill their table; the next add returns 65535 with IDS_E_PLAYLIST_FULL.
        Assert.Equal(65535, db.AddPlayList(NewPlayList("One more", "MORE.DPF")));
        Assert.Equal(ErrorCode.IDS_E_PLAYLIST_FULL, db.GetLastError());
    }
}
