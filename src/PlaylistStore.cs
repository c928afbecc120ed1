/*
 * Loads one playlist through a PlaylistSource chosen by file extension, keeps that loader alive,
 * and sorts its entries into two lists by whether each file existed at load time. LoadPlaylist
 * must run first: before it, the list accessors return null or 0, and the Source accessors return
 * null because there is no loader yet. The index-based getters bounds-check the two lists
 * themselves. SourceDirectory, SourceName and SourcePath pass the index to the loader unchecked.
 * Disposing releases only the loader, and the lists stay readable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class PlaylistStore : IDisposable
{
    /// <summary>
    /// Holds the loader from the last LoadPlaylist call; the store owns it and disposes it before
    /// each new load.
    /// </summary>
    private PlaylistSource mImporter = null;

    /// <summary>
    /// Entries whose file existed when loaded; these are rebuilt as new lists on each LoadPlaylist,
    /// even one that fails.
    /// </summary>
    private List<PlaylistEntry> mExistItems = null;

    private List<PlaylistEntry> mNotExistItems = null;

    public PlaylistStore()
    {
    }

    /// <summary>
    /// Disposes the current loader and nulls the field, so calling it again does nothing.
    /// </summary>
    private void DisposePlaylistImporter()
    {
        if (this.mImporter != null)
        {
            this.mImporter.Dispose();
            this.mImporter = null;
        }
    }

    /// <summary>
    /// The index is passed to the loader as is, so range handling is left to GetDirectoryName.
    /// </summary>
    public string SourceDirectory(int index)
    {
        string directory;
        if (this.mImporter != null)
        {
            directory = this.mImporter.GetDirectoryName(index);
        }
        else
        {
            directory = null;
        }
        return directory;
    }

    public string ExistItemPath(int index)
    {
        if (this.mExistItems != null)
        {
            if (index >= 0 && index < this.mExistItems.Count)
            {
                // Joins directory and file name with the platform separator; on Windows,
                // "D:\Music" and "a.mp3" give "D:\Music\a.mp3".
                return String.Concat(this.mExistItems[index].path, Path.DirectorySeparatorChar, this.mExistItems[index].fileName);
            }
        }
        return null;
    }

    public string NotExistItemPath(int index)
    {
        if (this.mNotExistItems != null)
        {
            if (index >= 0 && index < this.mNotExistItems.Count)
            {
                return String.Concat(this.mNotExistItems[index].path, Path.DirectorySeparatorChar, this.mNotExistItems[index].fileName);
            }
        }
        return null;
    }

    public string SourceName(int index)
    {
        string name;
        if (this.mImporter != null)
        {
            name = this.mImporter.GetPlaylistName(index);
        }
        else
        {
            name = null;
        }
        return name;
    }

    /// <summary>
    /// Follows the same bounds rule as ExistItemPath but returns only the stored directory.
    /// </summary>
    public string ExistItemDirectory(int index)
    {
        if (this.mExistItems != null && index >= 0 && index < this.mExistItems.Count)
        {
            return this.mExistItems[index].path;
        }
        return null;
    }

    public string NotExistItemDirectory(int index)
    {
        string directory;
        if (this.mNotExistItems != null)
        {
            if (index >= 0 && index < this.mNotExistItems.Count)
            {
                directory = this.mNotExistItems[index].path;
            }
            else
            {
                directory = null;
            }
        }
        else
        {
            directory = null;
        }
        return directory;
    }

    /// <summary>
    /// This reads from the loader, not from mExistItems, so its index follows the loader's own
    /// numbering.
    /// </summary>
    public string SourcePath(int index)
    {
        string path;
        if (this.mImporter != null)
        {
            path = this.mImporter.GetExistItemPath(index);
        }
        else
        {
            path = null;
        }
        return path;
    }

    public string ExistItemName(int index)
    {
        string name;
        if (this.mExistItems != null)
        {
            if (index >= 0 && index < this.mExistItems.Count)
            {
                name = this.mExistItems[index].fileName;
            }
            else
            {
                name = null;
            }
        }
        else
        {
            name = null;
        }
        return name;
    }

    public string NotExistItemName(int index)
    {
        string name;
        if (this.mNotExistItems != null)
        {
            if (index >= 0 && index < this.mNotExistItems.Count)
            {
                name = this.mNotExistItems[index].fileName;
            }
            else
            {
                name = null;
            }
        }
        else
        {
            name = null;
        }
        return name;
    }

    /// <summary>
    /// Zero before the first LoadPlaylist, since the list is still null then.
    /// </summary>
    public int ExistItemCount
    {
        get
        {
            int count;
            if (this.mExistItems != null)
            {
                count = this.mExistItems.Count;
            }
            else
            {
                count = 0;
            }
            return count;
        }
    }

    public int NonExistItemCount
    {
        get
        {
            int count;
            if (this.mNotExistItems != null)
            {
                count = this.mNotExistItems.Count;
            }
            else
            {
                count = 0;
            }
            return count;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made through it alter ExistItemCount and the
    /// index getters.
    /// </summary>
    public List<PlaylistEntry> ExistItems
    {
        get
        {
            return this.mExistItems;
        }
    }

    public List<PlaylistEntry> NotExistItems
    {
        get
        {
            return this.mNotExistItems;
        }
    }

    /// <summary>
    /// Loads a list file (".m3u" with CommentedListLoader, any other with ListFileLoader), splits
    /// its entries by whether their file exists, and returns the playlist's name as RenamePlaylist
    /// checks it. Returns null when the file could not be loaded (the loader has shown why) or the
    /// name was not given: "do not import".
    /// </summary>
    public string LoadPlaylist(string filePath)
    {
        this.DisposePlaylistImporter();
        this.mExistItems = new List<PlaylistEntry>();
        this.mNotExistItems = new List<PlaylistEntry>();
        // The extension test ignores case, so ".M3U" also gets CommentedListLoader.
        if (String.Equals(Path.GetExtension(filePath), ".m3u", StringComparison.OrdinalIgnoreCase))
        {
            this.mImporter = new CommentedListLoader();
        }
        else
        {
            this.mImporter = new ListFileLoader();
        }
        if (!this.mImporter.LoadFile(filePath))
        {
            return null;
        }
        // Each list keeps the order in which LoadFile added the entries.
        foreach (PlaylistEntry entry in this.mImporter.mPlaylistItems)
        {
            (entry.exist ? this.mExistItems : this.mNotExistItems).Add(entry);
        }
        // The name at loader index 0 is the one checked and possibly renamed.
        return this.RenamePlaylist(this.mImporter.GetPlaylistName(0));
    }

    /// <summary>
    /// Returns name unchanged when it has at most 30 characters and FileNameValidator accepts it.
    /// Otherwise it warns, lets the user edit the name in RenameDialog, and returns NewName, or
    /// null on Cancel; NewName is not checked again here. Any exception, including the one a null
    /// name raises on Length, is logged and gives null.
    /// </summary>
    private string RenamePlaylist(string name)
    {
        RenameDialog renameDialog = null;
        try
        {
            if (name.Length <= 30)
            {
                if (!FileNameValidator.IsValid(name))
                {
                    MessageBoxHelper.ShowWarning(PlaylistErrorMessages.GetErrorMessage(PlaylistError.InvalidNameLetter));
                    renameDialog = new RenameDialog(name);
                    if (renameDialog.ShowDialog() != DialogResult.Cancel)
                    {
                        return renameDialog.NewName;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return name;
                }
            }
            else
            {
                // A name of 31 or more characters skips the character check and goes straight to
                // the dialog.
                MessageBoxHelper.ShowWarning(PlaylistErrorMessages.GetErrorMessage(PlaylistError.NameTooLong));
                renameDialog = new RenameDialog(name);
                if (renameDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return null;
                }
                else
                {
                    return renameDialog.NewName;
                }
            }
        }
        catch (Exception exception)
        {
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), exception.Message));
            return null;
        }
        finally
        {
            // The dialog is disposed on every path, including the early returns.
            if (renameDialog != null)
            {
                renameDialog.Dispose();
            }
        }
    }

    /// <summary>
    /// Releases only the loader; mExistItems and mNotExistItems are left as they are.
    /// </summary>
    protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            if (this.mImporter != null)
            {
                this.mImporter.Dispose();
                this.mImporter = null;
            }
        }
    }

    public void Dispose()
    {
        this.DisposeCore(true);
        GC.SuppressFinalize(this);
    }
}
