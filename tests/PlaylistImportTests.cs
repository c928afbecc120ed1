using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class PlaylistImportTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "p010-" + Guid.NewGuid().ToString("N"));

    public PlaylistImportTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "a.mp3"), "");
        File.WriteAllText(Path.Combine(dir, "sub", "b.mp3"), "");
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private string List(string name, params string[] lines)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllLines(path, lines);
        return path;
    }

    // Types as the keyboard does (SendKeys reaches no window here): one WM_CHAR per character.
    private static void Type(TextBox box, string keys)
    {
        MethodInfo windowProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (char key in keys)
        {
            windowProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) });
        }
    }

    [Fact]
    public void AListFileLoadsItsExistingAndMissingTracks()
    {
        string m3u = List("mix.m3u", "#EXTM3U", "#EXTINF:123,Artist - A", "a.mp3", "", @"sub\b.mp3", "gone.mp3");
        string txt = List("mix.txt", "a.mp3", @"sub\b.mp3", "gone.mp3");
        foreach (string list in new[] { m3u, txt })
        {
            var store = new PlaylistStore();
            Assert.Equal("mix", store.LoadPlaylist(list));
            Assert.Equal(2, store.ExistItemCount);
            Assert.Equal(Path.Combine(dir, "a.mp3"), store.ExistItemPath(0));
            Assert.Equal("b.mp3", store.ExistItemName(1));
            Assert.Equal(1, store.NonExistItemCount);
            Assert.Equal(Path.Combine(dir, "gone.mp3"), store.NotExistItemPath(0));
        }
        var missing = new PlaylistStore();
        Form box = null;
        Assert.Null(UiTestHelper.AnswerNextDialog(() => missing.LoadPlaylist(Path.Combine(dir, "none.m3u")), d => { box = d; d.Close(); }));
        Assert.EndsWith("Error", box.Text);
        Assert.Equal(0, missing.ExistItemCount + missing.NonExistItemCount);
    }

    // Too long (31 characters) answered with OK, an invalid letter answered with Cancel.
    [Theory]
    [InlineData("abcdefghijklmnopqrstuvwxyz01234", true, "Set1")]
    [InlineData("mix?", false, null)]
    public void AnInvalidNameIsWarnedAndAskedAgain(string name, bool ok, string expected)
    {
        string list = List(name + ".txt", "a.mp3");
        var boxes = new List<Form>();
        var seen = new List<object>();
        string result;
        using (var timer = new Timer { Interval = 200 })
        {
            // Closes the warning box; then empties the name, types "Set?1" and answers the dialog,
            // noting OK's state on the way (asserted after the dialog has closed).
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count == 0)
                {
                    return;
                }
                Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                if (!(top is RenameDialog))
                {
                    boxes.Add(top);
                    top.Close();
                    return;
                }
                timer.Stop();
                var text = (TextBox)top.Controls["fileNameBox"];
                var okButton = (Button)top.Controls["OKBtn"];
                text.Text = "";
                seen.Add(okButton.Enabled);
                seen.Add(okButton.ImageIndex);
                Type(text, "Set?1");
                seen.Add(text.Text);
                seen.Add(okButton.Enabled);
                // Cancel when OK stayed disabled, so that a failure does not leave the dialog open.
                ((Button)top.Controls[ok && okButton.Enabled ? "OKBtn" : "cancelBtn"]).PerformClick();
            };
            timer.Start();
            result = new PlaylistStore().LoadPlaylist(list);
        }
        Assert.Equal(new object[] { false, 0, "Set1", true }, seen);
        Assert.Equal(expected, result);
        Assert.Single(boxes);
        Assert.EndsWith("Warning", boxes[0].Text);
    }

    // '#' lines are comments to the m3u loader only; empty lines and a line with an invalid path
    // character are dropped by both; a line that holds a full (drive) path is kept whole, not joined
    // to the list's folder.
    [Fact]
    public void TheLoadersSkipCommentEmptyAndInvalidLinesAndKeepFullPaths()
    {
        string[] lines = { "#EXTM3U", "", "a.mp3", "bad\0.mp3", @"C:\Music\x.mp3" };
        var plain = new PlaylistStore();
        Assert.Equal("mix", plain.LoadPlaylist(List("mix.txt", lines)));
        Assert.Equal(1, plain.ExistItemCount);
        Assert.Equal(2, plain.NonExistItemCount);
        Assert.Equal("#EXTM3U", plain.NotExistItemName(0));
        Assert.Equal(Path.GetDirectoryName(@"C:\Music\x.mp3"), plain.NotExistItemDirectory(1));
        Assert.Equal("x.mp3", plain.NotExistItemName(1));
        var m3u = new PlaylistStore();
        Assert.Equal("mix", UiTestHelper.AnswerNextDialog(() => m3u.LoadPlaylist(List("mix.m3u", lines))));
        Assert.Equal(1, m3u.ExistItemCount);
        Assert.Equal(1, m3u.NonExistItemCount);
    }

    // A relative line whose subfolders hold the list's folder path, past the three characters a
    // drive's "X:\" takes, is still read from the list's folder and not from the drive's root.
    [Fact]
    public void ALineWhoseSubfoldersHoldTheListsFolderIsReadFromThatFolder()
    {
        string sub = "x" + dir.Substring(3);
        Directory.CreateDirectory(Path.Combine(dir, sub));
        File.WriteAllText(Path.Combine(dir, sub, "c.mp3"), "");
        var store = new PlaylistStore();
        Assert.Equal("mix", store.LoadPlaylist(List("mix.m3u", sub + "/c.mp3")));
        Assert.Equal(1, store.ExistItemCount);
        Assert.Equal(Path.Combine(dir, sub, "c.mp3"), store.ExistItemPath(0));
    }
}
