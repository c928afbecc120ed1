using System;

/// <summary>
/// The program's shared error dialog.
/// </summary>
public static class Module1
{
    /// <summary>
    /// Shows where the exception was caught and its message in the exception box, and logs both.
    /// </summary>
    public static void ShowExceptionMsg(Exception exp, string where)
    {
        string message = where + "\n" + exp.Message;
        Logger.GetMessageLog().WriteMessageLog(message);
        MessageBoxHelper.ShowException(message);
    }

    /// <summary>
    /// Marks the start of a player panel's life on the given deck (the panel is a one-deck
    /// player: 0) in the message log.
    /// </summary>
    public static void StartPlayer(int deck)
    {
        Logger.GetMessageLog().WriteMessageLog("Player " + deck + " started");
    }

    /// <summary>
    /// Marks the end of a player panel's life, paired with StartPlayer.
    /// </summary>
    public static void StopPlayer()
    {
        Logger.GetMessageLog().WriteMessageLog("Player stopped");
    }
}
