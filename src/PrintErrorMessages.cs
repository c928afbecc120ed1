/// <summary>
/// Gives the message for a PrintError code; None returns empty, and Unset and unknown values also
/// fall through to the final empty string.
/// </summary>
public class PrintErrorMessages
{
    public static string GetErrorMessage(PrintError pCode)
    {
        switch (pCode)
        {
            case PrintError.None:
                return "";
            case PrintError.UnsupportedPaperSize:
                return "The printer does not support A4 or Letter Size paper size.";
            case PrintError.Cancelled:
                return "Cancelled printing.";
        }
        return "";

    }
}
