using System;

public partial class FileManager
{
    /// <summary>
    /// A copy that StartRestore began goes on, on the copy thread, with moving the files into
    /// the restore target.
    /// </summary>
    /// <param name="Sender">Senderにわたるオブジェクト</param>
    /// <param name="Event">EventArgsにわたる変数</param>
    private void Event_CopyEnd(Object Sender, EventArgs Event)
    {
        if (this.bLastStart) this.RestoreAsyncFunc(Sender);
    }
}
