using System;
using System.Windows.Forms;

/// <summary>
/// Keeps an image button's ImageIndex on its state, in the key order of the dialogs' image lists:
/// 0 gray (disabled), 1 normal, 2 mouse over, 3 pressed, 4 keyboard focus. The button's event
/// handlers keep the guard alive as long as the button.
/// </summary>
public class ControlGuard
{
    private readonly Button button;

    private bool over;

    private bool down;

    public ControlGuard(Button button)
    {
        this.button = button;
        button.EnabledChanged += (sender, e) => this.UpdateImage();
        button.GotFocus += (sender, e) => this.UpdateImage();
        button.LostFocus += (sender, e) => this.UpdateImage();
        button.MouseEnter += (sender, e) => { this.over = true; this.UpdateImage(); };
        button.MouseLeave += (sender, e) => { this.over = false; this.UpdateImage(); };
        button.MouseDown += (sender, e) => { this.down = true; this.UpdateImage(); };
        button.MouseUp += (sender, e) => { this.down = false; this.UpdateImage(); };
        this.UpdateImage();
    }

    private void UpdateImage()
    {
        this.button.ImageIndex = !this.button.Enabled ? 0 : this.down ? 3 : this.over ? 2 : this.button.Focused ? 4 : 1;
    }
}
