using System;
using System.Collections.Generic;

/// <summary>
/// The (item, code) pairs FileManager reports while it copies and restores, in the order they
/// were reported. The item is "copy", "restore" or the path of the file that failed.
/// </summary>
public class StatusReporter : List<KeyValuePair<String, Priority>>
{
    /// <summary>
    /// Records one pair. The copy and restore threads report here, so adding is serialised.
    /// </summary>
    /// <param name="item">the job or the file</param>
    /// <param name="code">what went wrong</param>
    public void Report(String item, Priority code)
    {
        lock (this)
        {
            this.Add(new KeyValuePair<String, Priority>(item, code));
        }
    }
}
