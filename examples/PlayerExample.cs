using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// A window holding the player panel, on the audio file given on the command line. The playlist
/// is the file's folder: the panel's Forward and Rewind move to the next and previous audio file.
/// </summary>
public class PlayerExample : Form
{
    private readonly PlayerPanel panel = new PlayerPanel();
    private readonly string folder;
    private readonly ContentInfo[] tracks;
    private int current;

    [STAThread]
    public static void Main(string[] args)
    {
        Application.Run(new PlayerExample(Path.GetFullPath(args[0])));
    }

    public PlayerExample(string path)
    {
        folder = Path.GetDirectoryName(path);
        string[] files = Directory.GetFiles(folder)
            .Where(f => f.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
            .OrderBy(f => f, StringComparer.Ordinal).ToArray();
        tracks = files.Select(f => new ContentInfo(folder, Path.GetFileName(f))).ToArray();

        Text = "Player - " + Path.GetFileName(path);
        ClientSize = new System.Drawing.Size(640, 226);
        panel.Size = ClientSize;
        Controls.Add(panel);
        panel.ForwardButton.Click += (sender, e) => LoadFile(current + 1);
        panel.RewindButton.Click += (sender, e) => LoadFile(current - 1);

        // A file that is not there is handed to the panel too, which refuses it.
        current = Array.IndexOf(files, path);
        panel.LoadTrack("", current >= 0 ? tracks[current] : new ContentInfo(folder, Path.GetFileName(path)), current + 1, Path.GetFileName(folder));
    }

    private void LoadFile(int index)
    {
        if (index >= 0 && index < tracks.Length)
        {
            current = index;
            panel.LoadTrack("", tracks[index], index + 1, Path.GetFileName(folder));
        }
    }
}
