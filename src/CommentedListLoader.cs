/*
 * Reads a playlist text file line by line into mPlaylistItems. Each usable line becomes an entry
 * holding its directory, its file name and a flag showing whether the file existed at load time.
 * Lines starting with '#', empty lines and lines with invalid path characters are passed over. Any
 * failure is logged, shown in an error box and reported as false.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Same as ListFileLoader, except that lines beginning with '#' and blank lines are ignored.
/// </summary>
public class CommentedListLoader : ListFileLoader
{
    public CommentedListLoader()
    {
    }

    /// <summary>
    /// The bool is marshalled as a single byte when this method is called through interop.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool LoadFile(string filePath)
    {
        StreamReader streamReader = null;
        try
        {
            // A null list or a null path returns false at once, before filePath is stored or
            // anything is opened.
            if (this.mPlaylistItems == null || filePath == null)
            {
                return false;
            }
            string line = null;
            // filePath is stored before the open, so it holds the new path even when the open then
            // fails.
            this.filePath = filePath;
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
                else if (line.IndexOf('#') != 0 && !String.IsNullOrEmpty(line) && line.IndexOfAny(Path.GetInvalidPathChars()) == -1)
                {
                    // As in ListFileLoader, a line with invalid path characters is skipped instead
                    // of failing the whole load.
                    line = this.ResolvePath(line);
                    // Entries are appended in file order, and a missing file is still added with
                    // exist set to false. A '#' after the first character stays part of the path.
                    // Only zero-length lines count as empty; a line of spaces passes these checks.
                    // Entries added before an exception stay in mPlaylistItems.
                    this.mPlaylistItems.Add(new PlaylistEntry()
                    {
                        path = Path.GetDirectoryName(line),
                        fileName = Path.GetFileName(line),
                        exist = File.Exists(line)
                    });
                }
            }
        }
        catch (FileNotFoundException fileNotFoundException)
        {
            // The log line reads "CommentedListLoader::LoadFile >> " followed by the exception
            // message.
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), fileNotFoundException.Message));
            MessageBoxHelper.ShowError(PlaylistErrorMessages.GetErrorMessage(PlaylistError.FileNotFound));
            return false;
        }
        catch (Exception exception)
        {
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", String.Concat(String.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, "::"), MethodBase.GetCurrentMethod().Name), exception.Message));
            // Other failures show the raw exception message instead of a fixed error text.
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
