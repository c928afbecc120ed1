/*
 * Wraps MessageBox.Show in static methods that fix the caption, buttons and icon for each kind of
 * dialog, so callers pass only the text and, if they have one, the owning form. Each method blocks
 * until the user closes the dialog and returns its DialogResult unchanged. For the question
 * dialogs, that result is how the caller learns the user's choice.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Every dialog shares the "RALRALIX DJ Music Manager" title prefix followed by its kind; each has
/// an overload taking an owner form and one without.
/// </summary>
public class MessageBoxHelper
{

    #region INFO MESSAGE
    /// <summary>
    /// The owner overloads also name Button1 as the default; with a single OK button that is the
    /// button already focused.
    /// </summary>
    public static DialogResult ShowInformation(Form pCurrentForm, string pInfoMessage)
    {
        return MessageBox.Show(pCurrentForm, pInfoMessage, "RALRALIX DJ Music Manager Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

    }

    public static DialogResult ShowInformation(string pInfoMessage)
    {
        // Asterisk is the same MessageBoxIcon value as Information, so both overloads show the
        // same icon.
        return MessageBox.Show(pInfoMessage, "RALRALIX DJ Music Manager Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

    }
    #endregion

    #region WARNING MESSAGE
    public static DialogResult ShowWarning(Form pCurrentForm, string pInfoMessage)
    {
        return MessageBox.Show(pCurrentForm, pInfoMessage, "RALRALIX DJ Music Manager Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

    }

    public static DialogResult ShowWarning(string pInfoMessage)
    {
        // Exclamation has the same MessageBoxIcon value as Warning, so this matches the owner
        // overload.
        return MessageBox.Show(pInfoMessage, "RALRALIX DJ Music Manager Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

    }
    #endregion

    #region ERROR MESSAGE
    public static DialogResult ShowError(Form pCurrentForm, string pInfoMessage)
    {
        return MessageBox.Show(pCurrentForm, pInfoMessage, "RALRALIX DJ Music Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult ShowError(string pInfoMessage)
    {
        // Hand has the same MessageBoxIcon value as Error, so this matches the owner overload.
        return MessageBox.Show(pInfoMessage, "RALRALIX DJ Music Manager Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
    #endregion

    #region QUESTION MESSAGE
    /// <summary>
    /// Returns DialogResult.OK or DialogResult.Cancel, and OK is the default button, so pressing
    /// Enter confirms.
    /// </summary>
    public static DialogResult ShowOkCancelQuestion(Form pCurrentForm, string pInfoMessage)
    {
        return MessageBox.Show(pCurrentForm, pInfoMessage, "RALRALIX DJ Music Manager Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult ShowOkCancelQuestion(string pInfoMessage)
    {
        return MessageBox.Show(pInfoMessage, "RALRALIX DJ Music Manager Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
    }
    #endregion

    #region YES OR NO MESSAGE
    /// <summary>
    /// Returns Yes, No or Cancel, with Yes as the default; unlike the other kinds, there is no
    /// overload without an owner form.
    /// </summary>
    public static DialogResult ShowYesNoCancelQuestion(Form pCurrentForm, string pInfoMessage)
    {
        return MessageBox.Show(pCurrentForm, pInfoMessage, "RALRALIX DJ Music Manager Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
    }
    #endregion

    #region EXCEPTION MESSAGE
    /// <summary>
    /// Both exception overloads use the Exclamation icon, the same as the warning dialogs, so only
    /// the caption tells them apart.
    /// </summary>
    public static DialogResult ShowException(Form pCurrentForm, string pInfoMessage)
    {
        return MessageBox.Show(pCurrentForm, pInfoMessage, "RALRALIX DJ Music Manager Exception", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult ShowException(string pInfoMessage)
    {
        return MessageBox.Show(pInfoMessage, "RALRALIX DJ Music Manager Exception", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    #endregion
}
