/*
 * Drives FileManager against a real temporary tree: listing files by pattern on the calling thread
 * and in the background, depth limits, counting, copying, restoring, sizing and deleting, with
 * failures recorded in Status. The constructor builds a fresh tree for every test and Dispose
 * removes it. The background calls signal through completion events, which Wait blocks on for up
 * to ten seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public class FileManagerTests : IDisposable
{
    private readonly string top = Path.Combine(Path.GetTempPath(), "fm" + Guid.NewGuid().ToString("N").Substring(0, 8));
    private readonly string root;
    private readonly string[] mp3s;

    // music/ holds a.mp3 b.wav sub/c.txt sub/d.mp3 sub/deep/e.mp3, a hidden file, a hidden folder
    // and a file whose path is too long for the device
    public FileManagerTests()
    {
        root = Path.Combine(top, "music");
        // Path.Combine accepts the forward slashes; each file holds the single byte "x", which the
        // size test counts on.
        foreach (string name in new[] { "a.mp3", "b.wav", "sub/c.txt", "sub/d.mp3", "sub/deep/e.mp3", ".hidden.mp3", ".dir/f.mp3", new string('x', 240) + ".mp3" })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, name)));
            File.WriteAllText(Path.Combine(root, name), "x");
        }
        // Only these three are expected, because the hidden file, the file in the hidden folder
        // and the over-long name are skipped.
        mp3s = Under(root, "a.mp3", "sub/d.mp3", "sub/deep/e.mp3");
    }

    public void Dispose()
    {
        Directory.Delete(top, true);
    }

    private static string[] Under(string dir, params string[] names) => names.Select(n => Path.Combine(dir, n)).ToArray();

    /// <summary>
    /// Ordinal sorting makes results comparable whatever order the enumeration produced.
    /// </summary>
    private static string[] Sorted(IEnumerable<string> paths) => paths.OrderBy(p => p, StringComparer.Ordinal).ToArray();

    private static void Wait(ManualResetEventSlim done) => Assert.True(done.Wait(10000), "no completion event");

    [Fact]
    public void ListsTheMusicFilesButNotHiddenOrTooLongOnes()
    {
        var fm = new FileManager();
        fm.EnumerateFiles(root, "*.mp3");
        Assert.Equal(mp3s, Sorted(fm));
        Assert.Equal(mp3s, Sorted(FileManager.GetFilesByFilter(root, "*.mp3", 0)));

        var async = new FileManager();
        var done = new ManualResetEventSlim();
        async.EnumerationCompleted += (s, e) => done.Set();
        async.EnumerateFilesAsync(root, "*.mp3");
        Wait(done);
        Assert.Equal(mp3s, Sorted(async));
    }

    [Fact]
    public void AFolderThatIsNotThereListsNothing()
    {
        var fm = new FileManager();
        var done = new ManualResetEventSlim();
        fm.EnumerationCompleted += (s, e) => done.Set();
        // A missing folder with a null pattern must still raise the completion event and leave
        // nothing listed.
        fm.EnumerateFilesAsync(Path.Combine(top, "missing"), null);
        Wait(done);
        Assert.Empty(fm);
        Assert.False(fm.IsEnumerating());
    }

    [Fact]
    public void TwoPatternsAndADepthLimit()
    {
        // A '|' separates patterns, and their matches are combined.
        Assert.Equal(Under(root, "a.mp3", "b.wav", "sub/d.mp3", "sub/deep/e.mp3"), Sorted(FileManager.GetFilesByFilter(root, "*.mp3|*.wav", 0)));

        // Depth is absolute, as GetDirectoryDepth gives it, so root depth + 1 admits files in
        // music and music/sub but not in music/sub/deep.
        uint depth = FileManager.GetDirectoryDepth(root) + 1u;
        var fm = new FileManager { MaxDepth = depth, CountMaxDepth = depth };
        fm.EnumerateFiles(root, "*.mp3");
        Assert.Equal(Under(root, "a.mp3", "sub/d.mp3"), Sorted(fm));
        Assert.Equal(2u, fm.CountFiles(root, "*.mp3"));
    }

    [Fact]
    public void ARelativeStartPath()
    {
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(top);
        try
        {
            // A relative path must give the same depth as the absolute one.
            Assert.Equal(FileManager.GetDirectoryDepth(root), FileManager.GetDirectoryDepth("music"));
            var fm = new FileManager { MaxDepth = FileManager.GetDirectoryDepth(root) + 1u };
            fm.EnumerateFiles("./music", "*.mp3");
            Assert.Equal(Under(root, "a.mp3", "sub/d.mp3"), Sorted(fm));
            // Three are counted even though listing stopped at two: only CountMaxDepth limits
            // counting, and it keeps its default here.
            Assert.Equal(3u, fm.CountFiles("./music", "*.mp3"));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
    }

    [Fact]
    public void CountsWhatTheListingFinds()
    {
        var fm = new FileManager();
        // Stopping before any count has started must not affect the next count.
        fm.StopCount();
        Assert.Equal(3u, fm.CountFiles(root, "*.mp3"));

        var done = new ManualResetEventSlim();
        fm.CountCompleted += (s, e) => done.Set();
        fm.CountFilesAsync(root, "*.mp3");
        Wait(done);
        Assert.Equal(3u, fm.GetFileCount());
    }

    [Fact]
    public void CopiesTheListIntoANewTree()
    {
        var fm = new FileManager();
        fm.EnumerateFiles(root, "*.mp3");
        string copy = Path.Combine(top, "copy");
        Assert.True(fm.CopyAllFiles(copy));
        // Each copy sits under the target at its source path with the filesystem root removed.
        Assert.All(mp3s, p => Assert.True(File.Exists(Path.Combine(copy, FileManager.GetFileWithoutRoot(p)))));

        string copy2 = Path.Combine(top, "copy2");
        var done = new ManualResetEventSlim();
        fm.CopyCompleted += (s, e) => done.Set();
        fm.CopyAllFilesAsync(copy2);
        Wait(done);
        Assert.All(mp3s, p => Assert.True(File.Exists(Path.Combine(copy2, FileManager.GetFileWithoutRoot(p)))));
    }

    [Fact]
    public void RestoresTheTreeUnderTheTarget()
    {
        var fm = new FileManager();
        fm.EnumerateFiles(root, "*.mp3");
        string target = Directory.CreateDirectory(Path.Combine(top, "restored")).FullName;
        var done = new ManualResetEventSlim();
        fm.RestoreCompleted += (s, e) => done.Set();
        fm.StartRestore(root, target);
        Wait(done);
        // Restore rebuilds the tree relative to root, so only "sub" appears under the target, and
        // success leaves Status empty.
        Assert.Equal(Under(target, "a.mp3", "sub/d.mp3", "sub/deep/e.mp3"), Sorted(Directory.GetFiles(target, "*", SearchOption.AllDirectories)));
        Assert.Equal(Under(target, "sub"), Directory.GetDirectories(target));
        Assert.False(fm.IsRestoring());
        Assert.Empty(fm.Status);
    }

    [Fact]
    public void SizesAndDeletes()
    {
        var fm = new FileManager();
        fm.EnumerateFiles(root, "*.mp3");
        // Three one-byte files give a total of 3.
        Assert.Equal(3L, fm.GetTotalSize());
        Assert.True(FileManager.GetDirectoryFreeSpace(root) > 0);

        string first = fm[0];
        // DeleteFileAt removes both the file on disk and its list entry.
        fm.DeleteFileAt(0);
        Assert.False(File.Exists(first));
        Assert.Equal(2, fm.Count);
        Assert.True(fm.DeleteAllFiles());
        Assert.Empty(fm);
        Assert.All(mp3s, p => Assert.False(File.Exists(p)));
    }

    [Fact]
    public void FailuresAreReportedInStatus()
    {
        var fm = new FileManager();
        string gone = Path.Combine(root, "gone.mp3");
        fm.AppendFiles(new[] { mp3s[0], gone });
        // Runs one job and requires exactly one Status entry, keyed by the job name or by the
        // failing file, so each job's status replaces the previous one.
        void Expect(Action job, string item, Priority code)
        {
            job();
            Assert.Equal(new KeyValuePair<string, Priority>(item, code), fm.Status.Single());
        }
        Expect(() => fm.StartRestore(root, null), "restore", Priority.TargetEmpty);
        // A target folder that does not exist is reported as InsufficientSpace.
        Expect(() => fm.StartRestore(root, Path.Combine(top, "missing")), "restore", Priority.InsufficientSpace);
        Expect(() => fm.CopyAllFiles(""), "copy", Priority.TargetEmpty);
        // Copying into the source root itself is refused as TargetUnavailable.
        Expect(() => fm.CopyAllFilesAsync(root), "copy", Priority.TargetUnavailable);
        // The missing source file is reported under its own path as CopyFailed.
        Expect(() => fm.CopyAllFiles(Path.Combine(top, "out")), gone, Priority.CopyFailed);
    }
}
