using System;
using System.Linq;
using System.Windows.Forms;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;

namespace MelriVia.OutlookAddin.Forms
{
    /// <summary>The Act! histories of one contact (Ribbon1.ViewHistory), newest first.</summary>
    public class HistoryListForm : Form
    {
        private readonly ConfigurationItem _config;
        private readonly ListView lvHistory = new ListView { Name = "lvHistory", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly Button btnClose = new Button { Name = "btnClose", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };

        public Guid ContactID { get; set; }

        public HistoryListForm(ConfigurationItem config)
        {
            _config = config;
            Text = "Act! History";
            ClientSize = new System.Drawing.Size(700, 400);
            StartPosition = FormStartPosition.CenterParent;
            lvHistory.Columns.Add("Date", 120);
            lvHistory.Columns.Add("Regarding", 180);
            lvHistory.Columns.Add("Details", 260);
            lvHistory.Columns.Add("Record Manager", 120);
            Controls.Add(lvHistory);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Load += HistoryListForm_Load;
        }

        public void SetContactUid(Guid id) => ContactID = id;

        private void HistoryListForm_Load(object sender, EventArgs e)
        {
            try
            {
                var histories = _config.APIType == 1 ? KapiHelper.Instance.GetHistoriesForContactID(ContactID) : ApiHelper.Instance.GetHistoriesForContactID(ContactID);
                var users = ApiHelper.Instance.GetUserList();
                foreach (var h in histories)
                    lvHistory.Items.Add(new ListViewItem(new[] { h.StartTime.LocalDateTime.ToString("g"), h.Regarding, h.Details,
                        users.FirstOrDefault(u => u.ID == h.ManageUserID)?.DisplayName ?? "" }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
