/// <summary>
/// Turns a PlaylistError code into the fixed message to show the user. None, Unset and any value
/// outside the enum give an empty string.
/// </summary>
public class PlaylistErrorMessages
{
    public static string GetErrorMessage(PlaylistError pCode)
    {
        switch (pCode)
        {
            case PlaylistError.None:
                return "";
            case PlaylistError.InvalidNameLetter:
                // The \r\n puts the request to rename the file on its own second line; NameTooLong
                // uses the same layout.
                return "The playlist file name contains an invalid letter.\r\nPlease change the file name.";
            case PlaylistError.FileNotFound:
                return "The selected playlist file not found.";
            case PlaylistError.DirectoryNotFound:
                return "The selected directory not found.";
            case PlaylistError.NotiTunesForm:
                return "The selected playlist file may not be in iTunes Music Library form.";
            case PlaylistError.NotXmlForm:
                return "The selected playlist file may not be in incorrect XML form.";
            case PlaylistError.InvalidPathLetters:
                return "The playlist file path contains invalid letters.";
            case PlaylistError.NotM3uForm:
                return "The selected playlist file may not be in m3u form.";
            case PlaylistError.NameTooLong:
                // The 30 here is fixed text and must be kept in step by hand with whatever limit
                // produces NameTooLong.
                return "There are more than 30 letters for a playlist name.\r\nPlease change the file name.";
            default:
                return "";
        }



    }
}
