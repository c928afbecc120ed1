using System;
using System.IO;

/// <summary>
/// The one message log: each message is appended, with its time, to MessageLog.txt beside the
/// program. Worker threads write to it too, so writes are serialised.
/// </summary>
public class Logger
{
    private static readonly Logger messageLog = new Logger();

    private readonly object writeLock = new object();

    public static Logger GetMessageLog()
    {
        return messageLog;
    }

    public void WriteMessageLog(string message)
    {
        lock (writeLock)
        {
            try
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MessageLog.txt"),
                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
            catch (IOException)
            {
                // A log that cannot be written must not stop the caller.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
