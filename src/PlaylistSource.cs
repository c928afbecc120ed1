using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Base of the playlist file loaders: the path of the loaded file and the entries read from it.
/// A list file holds one playlist, named after the file.
/// </summary>
public abstract class PlaylistSource : IDisposable
{
    /// <summary>
    /// Full path of the playlist file being loaded; LoadFile sets it.
    /// </summary>
    protected string filePath;

    /// <summary>
    /// Created here; LoadFile appends to it and PlaylistStore reads it to split the entries.
    /// </summary>
    internal List<PlaylistEntry> mPlaylistItems = new List<PlaylistEntry>();

    public abstract bool LoadFile(string filePath);

    /// <summary>
    /// The folder of entry index; null when the index is out of range.
    /// </summary>
    public string GetDirectoryName(int index)
    {
        if (index >= 0 && index < this.mPlaylistItems.Count)
        {
            return this.mPlaylistItems[index].path;
        }
        return null;
    }

    /// <summary>
    /// The name of playlist index: the list file's name without its extension. A list file holds
    /// only playlist 0.
    /// </summary>
    public string GetPlaylistName(int index)
    {
        if (index == 0 && this.filePath != null)
        {
            return Path.GetFileNameWithoutExtension(this.filePath);
        }
        return null;
    }

    /// <summary>
    /// The full path of the index-th entry whose file exists; null when there is no such entry.
    /// </summary>
    public string GetExistItemPath(int index)
    {
        List<PlaylistEntry> existItems = this.mPlaylistItems.FindAll(entry => entry.exist);
        if (index >= 0 && index < existItems.Count)
        {
            return String.Concat(existItems[index].path, Path.DirectorySeparatorChar, existItems[index].fileName);
        }
        return null;
    }

    public void Dispose()
    {
        this.mPlaylistItems.Clear();
    }
}
