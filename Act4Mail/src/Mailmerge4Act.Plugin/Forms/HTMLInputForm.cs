using System.Windows.Forms;

namespace Mailmerge4Act.Plugin.Forms
{
    /// <summary>Asks for HTML to paste into the template editor.</summary>
    public class HTMLInputForm : Form
    {
        public TextBox tbHTML = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public HTMLInputForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(tbHTML);
            Controls.Add(buttons);
            CancelButton = cancel;
            Text = "Paste HTML";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(600, 400);
        }
    }
}
