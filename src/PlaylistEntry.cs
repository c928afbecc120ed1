/// <summary>
/// One track line of a playlist file: its folder, its file name, and whether the file existed when
/// the list was loaded.
/// </summary>
public class PlaylistEntry
{
    public string path;

    public string fileName;

    public bool exist;
}
