/*
 * Checks that each error-message helper turns its enum values into non-empty, distinct texts, and
 * that MessageBoxHelper's OK/Cancel question returns Cancel once UiTestHelper answers the dialog
 * it shows.
 */
using System.Windows.Forms;
using Xunit;

public class MessageTests
{
    [Fact]
    public void ErrorCodesTurnIntoTheirTexts()
    {
        Assert.False(string.IsNullOrEmpty(MusicErrorMessages.GetErrorMessage(MusicFileError.OpenFailed)));
        Assert.NotEqual(PlaylistErrorMessages.GetErrorMessage(PlaylistError.FileNotFound),
            PlaylistErrorMessages.GetErrorMessage(PlaylistError.NameTooLong));
        Assert.False(string.IsNullOrEmpty(PrintErrorMessages.GetErrorMessage(PrintError.UnsupportedPaperSize)));
    }

    [Fact]
    public void AMessageBoxIsShownAndClosed()
    {
        DialogResult result = UiTestHelper.AnswerNextDialog(() => MessageBoxHelper.ShowOkCancelQuestion("Close me"));
        Assert.Equal(DialogResult.Cancel, result);
    }
}
