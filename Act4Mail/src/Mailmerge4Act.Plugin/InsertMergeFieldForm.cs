using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;

namespace Mailmerge4Act.Plugin
{
    /// <summary>Lists the merge fields by table and inserts the chosen one, written «Table.Field», at the document's caret
    /// or, when FormTitle is set, into that box (the e-mail subject).</summary>
    public class InsertMergeFieldForm : Form
    {
        readonly TreeView tvFields = new TreeView { Dock = DockStyle.Fill };
        readonly Button btnInsert = new Button { Text = "Insert", Dock = DockStyle.Bottom };

        public Control FormTitle { get; set; }
        public Dictionary<string, List<string>> TablesAndFields { get; set; }
        public Document Document { get; set; }

        public InsertMergeFieldForm()
        {
            Text = "Insert Merge Field";
            ClientSize = new System.Drawing.Size(260, 400);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Controls.Add(tvFields);
            Controls.Add(btnInsert);
            btnInsert.Click += (s, e) => InsertField();
            tvFields.NodeMouseDoubleClick += (s, e) => InsertField();
            Load += (s, e) =>
            {
                foreach (var table in TablesAndFields ?? new Dictionary<string, List<string>>())
                    tvFields.Nodes.Add(table.Key).Nodes.AddRange(table.Value.Select(f => new TreeNode(f)).ToArray());
                tvFields.ExpandAll();
            };
        }

        void InsertField()
        {
            TreeNode node = tvFields.SelectedNode;
            if (node?.Parent == null) return;
            string field = "«" + node.Parent.Text + "." + node.Text + "»";
            if (FormTitle != null) FormTitle.Text += field;
            else Document.InsertText(Document.CaretPosition, field);
        }
    }
}
