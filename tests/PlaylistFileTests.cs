using System;
using System.IO;
using System.Linq;
using Xunit;

public class PlaylistFileTests : IDisposable
{
    // A device root with the playlists and temp folders; ends with a separator as the paths expect.
    private readonly string root = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N")) + "/";

    public PlaylistFileTests()
    {
        Directory.CreateDirectory(root + Playlist.PlaylistsFolder);
        Directory.CreateDirectory(root + Playlist.TempFolder);
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    private static ContentInfo Content(ushort id, string folderPath, string fileName)
    {
        return new ContentInfo(folderPath, fileName) { Id = id };
    }

    private static ContentList Contents(params ContentInfo[] items)
    {
        var list = new ContentList();
        list.AddRange(items);
        return list;
    }

    private static ushort[] Ids(Playlist playlist)
    {
        var list = new ContentList();
        playlist.GetContents(list);
        return list.Select(c => c.Id).ToArray();
    }

    private static PlayList Info(string name)
    {
        var info = new PlayList();
        info.Title.AssignText(name);
        return info;
    }

    private readonly ContentInfo[] tracks =
    {
        Content(5, "MUSIC/ROCK", "TRACK01.MP3"),
        Content(6, "MUSIC/ROCK", "TRACK02.MP3"),
        Content(7, "MUSIC/JAZZ", "TRACK01.MP3"),
    };

    [Fact]
    public void EditedPlaylistSurvivesSaveAndLoad()
    {
        var playlist = new Playlist(10);
        foreach (ushort id in new ushort[] { 10, 20, 30, 40 })
            playlist.AddContent(Content(id, "", ""));
        playlist.DeleteContent(3);
        Assert.Equal(0, playlist.MoveContent(2, 0));
        // Moved to a higher index, the entry lands before the row it was dropped on; its index is returned.
        Assert.Equal(1, playlist.MoveContent(0, 2));
        string file = root + "list.dpf";
        playlist.Save(file, false);

        var loaded = new Playlist(10);
        loaded.Load(file);
        Assert.Equal(new ushort[] { 10, 30, 20 }, Ids(loaded));
        Assert.Equal(3, loaded.GetCount());
        Assert.True(loaded.ContainsContent(10));
        Assert.False(loaded.ContainsContent(40));
    }

    // Saves a playlist of the three tracks (7, 5, 6) and of track 9, which the content list no longer
    // holds, as MIX.dpf and exports it with its label.
    private void ExportMix()
    {
        var playlist = new Playlist(10);
        playlist.AddContent(tracks[2]);
        playlist.AddContent(tracks[0]);
        playlist.AddContent(Content(9, "MUSIC/GONE", "TRACK09.MP3"));
        playlist.AddContent(tracks[1]);
        playlist.Save(root + Playlist.PlaylistsFolder + "MIX.dpf", false);
        PlayList info = Info("MIX");
        info.Entries = new ByteString("Friday set");
        playlist.Export(root, info, Contents(tracks));
    }

    [Fact]
    public void ExportedPlaylistImportsWithItsEntriesAndLabel()
    {
        ExportMix();
        File.Delete(root + Playlist.PlaylistsFolder + "MIX.dpf");

        var imported = new Playlist(10);
        // An unreadable .tmp shows an error box, which is closed so the test fails instead of waiting.
        PlayList info = UiTestHelper.AnswerNextDialog(() => imported.Import(root, Info("MIX"), Contents(tracks)));
        Assert.NotNull(info);
        Assert.Equal("Friday set", info.Entries.ToText());
        Assert.Equal(new ushort[] { 7, 5, 6 }, Ids(imported));
        var stored = new Playlist(10);
        stored.Load(root + Playlist.PlaylistsFolder + "MIX.dpf");
        Assert.Equal(new ushort[] { 7, 5, 6 }, Ids(stored));
    }

    [Fact]
    public void ImportDropsAnEntryThatMatchesNoContent()
    {
        ExportMix();

        var imported = new Playlist(10);
        Assert.NotNull(UiTestHelper.AnswerNextDialog(() => imported.Import(root, Info("MIX"), Contents(tracks[1], tracks[2]))));
        Assert.Equal(new ushort[] { 7, 6 }, Ids(imported));
    }

    [Fact]
    public void SaveWithTheFlagZeroesEveryFieldButTheId()
    {
        // version 0x90000, revision 1, one entry: id 7 and 58 bytes of fields.
        byte[] header = { 0, 9, 0, 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, 7 };
        byte[] dpf = header.Concat(Enumerable.Repeat((byte)0x11, 58)).ToArray();
        File.WriteAllBytes(root + "in.dpf", dpf);
        var playlist = new Playlist(10);
        playlist.Load(root + "in.dpf");

        playlist.Save(root + "kept.dpf", false);
        Assert.Equal(dpf, File.ReadAllBytes(root + "kept.dpf"));
        playlist.Save(root + "zeroed.dpf", true);
        Assert.Equal(header.Concat(new byte[58]).ToArray(), File.ReadAllBytes(root + "zeroed.dpf"));
    }
}
