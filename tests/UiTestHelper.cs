using System;
using System.Windows.Forms;
using Xunit;

// Windows Forms keeps one message loop per thread and tests share files, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class UiTestHelper
{
    /// <summary>
    /// Runs show, which opens a modal dialog, while a timer hands the dialog to answer (by default
    /// it is closed) once it is open; returns what show returned.
    /// </summary>
    public static T AnswerNextDialog<T>(Func<T> show, Action<Form> answer = null)
    {
        int before = Application.OpenForms.Count;
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            if (Application.OpenForms.Count <= before)
            {
                return;
            }
            timer.Stop();
            Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
            if (answer != null)
            {
                answer(dialog);
            }
            else
            {
                dialog.Close();
            }
        };
        timer.Start();
        try
        {
            return show();
        }
        finally
        {
            timer.Dispose();
        }
    }
}
