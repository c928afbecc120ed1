/*
 * Gathers a playlist name of 1 to 30 characters. Each typed character is filtered through
 * FileNameValidator, and every text change re-checks the whole name to enable or disable OK. Enter
 * applies the same rule, so OK and Enter accept exactly the same input. Both buttons close the
 * form, and the caller then reads NewName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Modal prompt for a playlist name of at most 30 characters. It closes with OK only when the text
/// is non-empty and valid.
/// </summary>
public class RenameDialog : Form
{
    private TextBox mRenameText;

    private Label mRenameLabel;

    private Button mCancelButton;

    private Button mOkButton;

    private ImageList mRenameOkImg;

    private ImageList mRenameCancelImg;

    private IContainer components;

    public RenameDialog(string name)
    {
        // If construction fails partway, constructed stays false and the partly built form is
        // disposed before the exception propagates.
        bool constructed = false;
        try
        {
            this.InitializeComponent();
            new ControlGuard(this.mOkButton);
            new ControlGuard(this.mCancelButton);
            // Truncated to match the box's MaxLength. Setting Text fires TextChanged, so the OK
            // button starts out enabled only if this name is valid.
            this.mRenameText.Text = name.Length <= 30 ? name : name.Substring(0, 30);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }

    private void DisposeComponents()
    {
        if (this.components != null)
        {
            this.components.Dispose();
        }
    }

    /// <summary>
    /// Both image lists key index 1 as the normal image, which each button shows. OK starts
    /// disabled until TextChanged finds a valid name.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RenameDialog));
        this.mRenameText = new TextBox();
        this.mRenameLabel = new Label();
        this.mCancelButton = new Button();
        this.mRenameCancelImg = new ImageList(this.components);
        this.mOkButton = new Button();
        this.mRenameOkImg = new ImageList(this.components);
        base.SuspendLayout();
        this.mRenameText.ImeMode = ImeMode.Disable;
        this.mRenameText.Location = new Point(17, 32);
        this.mRenameText.Margin = new Padding(0, 0, 0, 21);
        this.mRenameText.MaxLength = 30;
        this.mRenameText.Name = "fileNameBox";
        this.mRenameText.Size = new Size(441, 21);
        this.mRenameText.TabIndex = 0;
        this.mRenameText.KeyPress += new KeyPressEventHandler(this.RenameDlg_KeyPress);
        this.mRenameText.TextChanged += new EventHandler(this.EditBox_TextChanged);
        this.mRenameLabel.AutoSize = true;
        this.mRenameLabel.ForeColor = Color.FromArgb(255, 159, 63);
        this.mRenameLabel.Location = new Point(15, 14);
        this.mRenameLabel.Margin = new Padding(3, 1, 3, 1);
        this.mRenameLabel.Name = "playListLbl";
        this.mRenameLabel.Size = new Size(83, 15);
        this.mRenameLabel.TabIndex = 3;
        this.mRenameLabel.Text = "Playlist Name";
        this.mCancelButton.Anchor = AnchorStyles.Right;
        this.mCancelButton.BackColor = Color.Transparent;
        this.mCancelButton.DialogResult = DialogResult.Cancel;
        this.mCancelButton.FlatStyle = FlatStyle.Flat;
        this.mCancelButton.ForeColor = Color.FromArgb(33, 33, 33);
        this.mCancelButton.ImageIndex = 1;
        this.mCancelButton.ImageList = this.mRenameCancelImg;
        this.mCancelButton.Location = new Point(378, 68);
        this.mCancelButton.Margin = new Padding(0);
        this.mCancelButton.Name = "cancelBtn";
        this.mCancelButton.Size = new Size(80, 28);
        this.mCancelButton.TabIndex = 2;
        this.mCancelButton.UseVisualStyleBackColor = false;
        this.mCancelButton.Click += new EventHandler(this.Button_Click);
        this.mRenameCancelImg.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imgListCancel.ImageStream");
        this.mRenameCancelImg.TransparentColor = Color.Transparent;
        this.mRenameCancelImg.Images.SetKeyName(0, "CancelBtn_gray.bmp");
        this.mRenameCancelImg.Images.SetKeyName(1, "CancelBtn_normal.bmp");
        this.mRenameCancelImg.Images.SetKeyName(2, "CancelBtn_over.bmp");
        this.mRenameCancelImg.Images.SetKeyName(3, "CancelBtn_down.bmp");
        this.mRenameCancelImg.Images.SetKeyName(4, "Btn_TabFocus_s.png");
        this.mOkButton.Anchor = AnchorStyles.Right;
        this.mOkButton.BackColor = Color.Transparent;
        this.mOkButton.DialogResult = DialogResult.OK;
        this.mOkButton.Enabled = false;
        this.mOkButton.FlatStyle = FlatStyle.Flat;
        this.mOkButton.ForeColor = Color.FromArgb(33, 33, 33);
        this.mOkButton.ImageIndex = 1;
        this.mOkButton.ImageList = this.mRenameOkImg;
        this.mOkButton.Location = new Point(290, 68);
        this.mOkButton.Margin = new Padding(72, 0, 8, 0);
        this.mOkButton.Name = "OKBtn";
        this.mOkButton.Size = new Size(80, 28);
        this.mOkButton.TabIndex = 1;
        this.mOkButton.UseVisualStyleBackColor = false;
        this.mOkButton.Click += new EventHandler(this.Button_Click);
        this.mRenameOkImg.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imgListOK.ImageStream");
        this.mRenameOkImg.TransparentColor = Color.Transparent;
        this.mRenameOkImg.Images.SetKeyName(0, "OkBtn_gray.bmp");
        this.mRenameOkImg.Images.SetKeyName(1, "OkBtn_normal.bmp");
        this.mRenameOkImg.Images.SetKeyName(2, "OkBtn_over.bmp");
        this.mRenameOkImg.Images.SetKeyName(3, "OkBtn_down.bmp");
        this.mRenameOkImg.Images.SetKeyName(4, "Btn_TabFocus_s.png");
        base.AutoScaleDimensions = new SizeF(7f, 15f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.BackColor = Color.FromArgb(33, 33, 33);
        base.ClientSize = new Size(474, 111);
        base.Controls.Add(this.mCancelButton);
        base.Controls.Add(this.mOkButton);
        base.Controls.Add(this.mRenameLabel);
        base.Controls.Add(this.mRenameText);
        this.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Margin = new Padding(3, 4, 3, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        base.Name = "RenameDlg";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterParent;
        base.Text = "RenameDlg";
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    public string NewName
    {
        get
        {
            // Returns the box's live text. It is guaranteed valid and 1 to 30 characters only
            // after the dialog closed with OK.
            return this.mRenameText.Text;
        }
    }

    private void RenameDlg_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter accepts the dialog only under the same rule that enables the OK button.
        if (e.KeyChar == '\r')
        {
            if (FileNameValidator.IsValid(this.mRenameText.Text) && this.mRenameText.Text.Length > 0)
            {
                // Assigning DialogResult on a modal form closes it, with no Close call needed.
                base.DialogResult = DialogResult.OK;
            }
        }
        else if (e.KeyChar != 8 && (Control.ModifierKeys & Keys.Control) != Keys.Control)
        {
            // Only single characters typed without Ctrl are checked here. Returning Handled true
            // drops the character. Pasted text bypasses this filter, but TextChanged still
            // disables OK.
            e.Handled = !FileNameValidator.IsValid(e.KeyChar.ToString());
        }
        else if (e.KeyChar == 127)
        {
            // A 127 character arriving with Ctrl held is swallowed rather than inserted.
            e.Handled = true;
        }
        // 1 is the character that Ctrl+A produces. Text boxes in this framework version do not
        // select all on their own.
        if (e.KeyChar == 1)
        {
            this.mRenameText.SelectAll();
        }
    }

    private void EditBox_TextChanged(object sender, EventArgs e)
    {
        // A non-short-circuiting & is used, so both checks always run.
        this.mOkButton.Enabled = FileNameValidator.IsValid(this.mRenameText.Text) & this.mRenameText.Text.Length > 0;
    }

    /// <summary>
    /// Shared by OK and Cancel. The result comes from each button's DialogResult property, not from
    /// this handler.
    /// </summary>
    private void Button_Click(object sender, EventArgs e)
    {
        base.Close();
    }

    /// <summary>
    /// When disposing, the components container holding both image lists is released first, and the
    /// finally block makes sure the base form is still disposed.
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                this.DisposeComponents();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}
