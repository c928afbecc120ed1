/*
 * Reads a playlist that lists one file path per line and turns each usable line into a
 * PlaylistEntry added to the inherited mPlaylistItems list. LoadFile stores the playlist's own
 * path in filePath first. It then passes every line through ResolvePath, which makes relative,
 * root-relative and drive-less lines absolute against that stored path. Lines that resolve to
 * nothing, hold invalid path characters or have a file name that cannot be parsed are skipped.
 * Failures to open or read the file are logged, shown in an error box and reported as false.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

public class ListFileLoader : PlaylistSource
{
    public ListFileLoader()
    {
    }

    /// <summary>
    /// Returns an absolute path for one playlist line, or null when either the line or the stored
    /// playlist path is null or empty. A line holding a colon anywhere, or starting with two
    /// backslashes as a UNC path does, is returned unchanged.
    /// </summary>
    protected string ResolvePath(string path_or_filename)
    {
        string path;
        if (!String.IsNullOrEmpty(this.filePath) && !String.IsNullOrEmpty(path_or_filename))
        {
            if (path_or_filename.IndexOf(":") == -1)
            {
                if (path_or_filename.IndexOf("\\\\") != 0)
                {
                    // A line starting with a single backslash is rooted on the playlist's drive:
                    // the first two characters of filePath are prepended, so "\Music\a.mp3" in a
                    // playlist stored on D: gives "D:\Music\a.mp3".
                    if (path_or_filename.IndexOf("\\") != 0)
                    {
                        // Substring(3) removes the "X:\" drive prefix. If the line already
                        // starts with the rest of the playlist folder path, only the drive root is
                        // prepended, e.g. "Music\a.mp3" gives "D:\Music\a.mp3", while
                        // "MyMusic\a.mp3" gives "D:\Music\MyMusic\a.mp3". For a playlist in a drive
                        // root this is an empty string, which IndexOf finds at 0, so the drive root
                        // is always prepended.
                        if (path_or_filename.IndexOf(Path.GetDirectoryName(this.filePath).Substring(3)) != 0)
                        {
                            path = String.Concat(Path.GetDirectoryName(this.filePath), Path.DirectorySeparatorChar.ToString(), path_or_filename);
                        }
                        else
                        {
                            path = String.Concat(this.filePath.Substring(0, 3), path_or_filename);
                        }
                    }
                    else
                    {
                        path = String.Concat(this.filePath.Substring(0, 2), path_or_filename);
                    }
                }
                else
                {
                    path = path_or_filename;
                }
            }
            else
            {
                path = path_or_filename;
            }
        }
        else
        {
            path = null;
        }
        return path;
    }

    /// <summary>
    /// The return value is marshalled as a one-byte boolean for interop callers. Returns true once
    /// every line has been read, and false when mPlaylistItems or filePath is null or when opening
    /// or reading fails; entries added before a failure stay in mPlaylistItems.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool LoadFile(string filePath)
    {
        StreamReader streamReader = null;
        try
        {
            if (this.mPlaylistItems == null || filePath == null)
            {
                return false;
            }
            string line = null;
            string fileName = null;
            char[] invalidPathChars = Path.GetInvalidPathChars();
            // This must be set before the loop, since ResolvePath resolves every line against it.
            this.filePath = filePath;
            // Files without a byte order mark are decoded with Encoding.Default.
            streamReader = new StreamReader(filePath, Encoding.Default);
            while (true)
            {
                line = streamReader.ReadLine();
                if (line == null)
                {
                    if (streamReader != null)
                    {
                        streamReader.Close();
                        // Nulling the reader here keeps the finally block from closing it a second
                        // time.
                        streamReader = null;
                    }
                    return true;
                }
                line = this.ResolvePath(line);
                if (!String.IsNullOrEmpty(line))
                {
                    // Lines holding characters that Path rejects are dropped silently instead of
                    // failing the whole load.
                    if (line.IndexOfAny(invalidPathChars) == -1)
                    {
                        try
                        {
                            fileName = Path.GetFileName(line);
                        }
                        catch (ArgumentException argumentException)
                        {
                            // Logs as "ListFileLoader::LoadFile >> message" and skips only this
                            // line.
                            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), argumentException.Message));
                            continue;
                        }
                        // exist is decided once, at load time, and PlaylistStore later splits
                        // entries on this flag.
                        this.mPlaylistItems.Add(new PlaylistEntry()
                        {
                            path = Path.GetDirectoryName(line),
                            fileName = fileName,
                            exist = File.Exists(line)
                        });
                    }
                }
            }
        }
        catch (ArgumentException argumentException)
        {
            // An ArgumentException escaping the loop is reported as invalid path letters, for
            // example one from the StreamReader constructor when filePath is empty.
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), argumentException.Message));
            MessageBoxHelper.ShowError(PlaylistErrorMessages.GetErrorMessage(PlaylistError.InvalidPathLetters));
            return false;
        }
        catch (FileNotFoundException fileNotFoundException)
        {
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), fileNotFoundException.Message));
            MessageBoxHelper.ShowError(PlaylistErrorMessages.GetErrorMessage(PlaylistError.FileNotFound));
            return false;
        }
        catch (Exception exception)
        {
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), exception.Message));
            MessageBoxHelper.ShowError(exception.Message);
            return false;
        }
        finally
        {
            if (streamReader != null)
            {
                streamReader.Close();
            }
        }
    }
}
