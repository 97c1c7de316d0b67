// Replacement for the outside AutoClosingMessageBox snippet class: a small message window that
// closes itself after the timeout. Plain WinForms, no Win32 hooks.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRex
{
    public static class AutoClosingMessageBox
    {
        public static void Show(IWin32Window owner, string text, string caption, int timeout)
        {
            using (Form box = new Form())
            using (Timer timer = new Timer())
            {
                Label label = new Label { Text = text, AutoSize = true, Location = new Point(20, 20) };
                Button ok = new Button { Text = "확인", DialogResult = DialogResult.OK, Location = new Point(110, 60) };
                box.Text = caption;
                box.ClientSize = new Size(300, 100);
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterParent;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                box.AcceptButton = ok;
                box.Controls.Add(label);
                box.Controls.Add(ok);

                timer.Interval = timeout;
                timer.Tick += (s, e) => box.Close();
                timer.Start();
                box.ShowDialog(owner);
            }
        }
    }
}
