/// <summary>
/// Maps each MusicFileError code to a fixed user-facing message. None, Unset and any value outside
/// the enum return an empty string, which marks a code with no text to show.
/// </summary>
public class MusicErrorMessages
{
    public static string GetErrorMessage(MusicFileError pCode)
    {
        switch (pCode)
        {
            case MusicFileError.None:
                return "";
            case MusicFileError.OpenFailed:
                return "Cannot open the music file.";
            case MusicFileError.IncorrectFile:
                return "Cannot open the music file. Incorrect file selected.";
            case MusicFileError.CloseFailed:
                return "Cannot close the music file.";
            case MusicFileError.PlayFailed:
                return "Failed to play the music file.";
            case MusicFileError.PauseFailed:
                return "Failed to pause the music file.";
            // PlayFailed and PlayStartFailed return identical text, so the message alone cannot
            // tell which failure happened.
            case MusicFileError.PlayStartFailed:
                return "Failed to play the music file.";
            case MusicFileError.StopFailed:
                return "Failed to stop the music file.";
            default:
                return "";
        }

    }
}
