// Stand-in for Agilix's ink note control library (Agilix.Ink.Dialogs, Agilix.Ink.Controls): the About, Find and hyperlink dialogs.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilix.Ink.Dialogs
{
    public class About : Form
    {
        public About()
        {
            Text = "About Ink Notes";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 75) };
            Controls.Add(new Label { Text = "Ink note control\r\nPages of ink and typed text.", Location = new Point(12, 12), Size = new Size(276, 50) });
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
        }
    }
}

namespace Agilix.Ink.Controls
{
    /// <summary>The modeless Find dialog of a Scribble; its Find Next button searches the document's text.</summary>
    public class FindDialog : Form
    {
        public Label fFindLabel = new Label { Text = "Find what:", Location = new Point(8, 12), AutoSize = true };
        internal TextBox fFindText = new TextBox { Location = new Point(80, 9), Width = 190 };
        public Button fFindNext = new Button { Text = "Find Next", Location = new Point(282, 8), Width = 80 };
        public Button fCancelButton = new Button { Text = "Cancel", Location = new Point(282, 38), Width = 80 };
        public CheckBox fMatchWholeWord = new CheckBox { Text = "Match whole word only", Location = new Point(8, 45), Width = 160 };
        public CheckBox fMatchCase = new CheckBox { Text = "Match case", Location = new Point(8, 72), Width = 160 };
        public GroupBox fDirection = new GroupBox { Text = "Direction", Location = new Point(175, 38), Size = new Size(100, 62) };
        public RadioButton fSearchUp = new RadioButton { Text = "Up", Location = new Point(8, 16), Width = 80 };
        public RadioButton fSearchDown = new RadioButton { Text = "Down", Location = new Point(8, 36), Width = 80, Checked = true };

        internal FindDialog(Action findNext)
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(370, 108);
            fDirection.Controls.AddRange(new Control[] { fSearchUp, fSearchDown });
            Controls.AddRange(new Control[] { fFindLabel, fFindText, fFindNext, fCancelButton, fMatchWholeWord, fMatchCase, fDirection });
            fFindNext.Click += (s, e) => findNext();
            fCancelButton.Click += (s, e) => Hide();
            AcceptButton = fFindNext;
            CancelButton = fCancelButton;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    internal static class LinkDialog
    {
        /// <summary>Asks for a hyperlink's address; null when cancelled.</summary>
        internal static string Ask(IWin32Window owner, string address)
        {
            using (var f = new Form { Text = "Hyperlink", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 80) })
            {
                var box = new TextBox { Text = address ?? "http://", Location = new Point(70, 10), Width = 280 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 45) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 45) };
                f.Controls.AddRange(new Control[] { new Label { Text = "Address:", Location = new Point(8, 13), AutoSize = true }, box, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                return f.ShowDialog(owner) == DialogResult.OK ? box.Text.Trim() : null;
            }
        }
    }
}
