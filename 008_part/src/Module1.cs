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
}
