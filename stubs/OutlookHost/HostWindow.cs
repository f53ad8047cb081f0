// Stands in for Outlook itself (the host's part): the main window with the add-in's Explorer ribbon buttons, the
// mailbox's folders and items (the selection), the open item's Read ribbon buttons, and a log of what happened.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal sealed class HostWindow : Form
    {
        private readonly Host host;
        private readonly FlowLayoutPanel explorerBar = Bar(), readBar = Bar();
        private readonly Label openLabel = new Label { Dock = DockStyle.Top, Height = 18, Text = "Open item (Read ribbon): none - double-click a mail" };
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly TextBox log = new TextBox { Dock = DockStyle.Bottom, Height = 140, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Dictionary<RibbonButton, Button> controls = new Dictionary<RibbonButton, Button>();
        private bool filling;

        public HostWindow(Host host)
        {
            this.host = host;
            Text = "Outlook (stand-in) - " + host.App.Session.Accounts.Cast<object>().Select(a => Host.Field(a, "SmtpAddress")).FirstOrDefault();
            Size = new Size(1000, 700);
            list.Columns.Add("#", 40);
            list.Columns.Add("Folder", 90);
            list.Columns.Add("Item", 600);
            list.SelectedIndexChanged += (s, e) => { if (!filling) host.Select(list.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToArray()); };
            list.DoubleClick += (s, e) => { if (list.SelectedItems.Count > 0) Try(() => Open(list.SelectedItems[0].Tag)); };

            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            tools.Controls.Add(Tool("Send selected mail", () => { if (host.App.ActiveExplorer().Selection.Count > 0) host.Send(host.App.ActiveExplorer().Selection[1] as MailItem ?? throw new ArgumentException("not a mail")); }));
            tools.Controls.Add(Tool("Receive next incoming", () => { if (host.App.Incoming.Count > 0) host.Receive(host.App.Incoming[0]); }));
            Controls.Add(list);
            Controls.Add(readBar);
            Controls.Add(openLabel);
            Controls.Add(log);
            Controls.Add(tools);
            Controls.Add(explorerBar);

            foreach (RibbonButton b in host.Buttons)
            {
                var button = new Button { AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText, MinimumSize = new Size(70, 60) };
                button.Click += (s, e) => host.Click(b);
                controls[b] = button;
                (b.Explorer ? explorerBar : readBar).Controls.Add(button);
                Show(b);
            }
            host.Changed = b => { if (IsHandleCreated) BeginInvoke((System.Action)(() => Show(b))); else Show(b); };
            log.Text = host.History.ToString().Replace("\n", "\r\n");
            host.Output = text => { if (IsHandleCreated) BeginInvoke((System.Action)(() => Append(text))); else Append(text); };
            var pump = new Timer { Interval = 100, Enabled = true };
            pump.Tick += (s, e) => host.Pump(0);
            Fill();
        }

        private static FlowLayoutPanel Bar() => new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, MinimumSize = new Size(0, 66) };

        private Button Tool(string text, System.Action action)
        {
            var b = new Button { Text = text, AutoSize = true };
            b.Click += (s, e) => { Try(action); Fill(); };
            return b;
        }

        private void Append(string text) => log.AppendText(text.Replace("\n", "\r\n") + "\r\n");

        private void Try(System.Action action)
        {
            try { action(); }
            catch (System.Exception e) { host.Error(Host.Describe(e)); }
        }

        private void Open(object item)
        {
            host.Open(item);
            openLabel.Text = "Open item (Read ribbon): " + host.Describe(item);
        }

        private void Show(RibbonButton b)
        {
            Button button = controls[b];
            button.Text = b.Label ?? b.Id;
            button.Image = b.Image == null ? null : new Bitmap(b.Image, 32, 32);
            button.Visible = b.Visible;
            button.Enabled = b.Enabled;
        }

        private void Fill()
        {
            filling = true;
            list.BeginUpdate();
            list.Items.Clear();
            var selected = host.App.ActiveExplorer().Selection.Cast<object>().ToList();
            int n = 0;
            foreach (object item in host.Items())
                list.Items.Add(new ListViewItem(new[] { (++n).ToString(), host.FolderOf(item), host.Describe(item) }) { Tag = item, Selected = selected.Contains(item) });
            list.EndUpdate();
            filling = false;
        }
    }
}
