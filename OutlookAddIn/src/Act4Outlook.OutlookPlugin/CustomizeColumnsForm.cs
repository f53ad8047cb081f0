/*
 * Lets the user pick and order the display columns for one record type: the load handler fills the
 * right list from SelectedFields or the saved column settings and the left, sorted list with the
 * record type's remaining fields. The arrow buttons move items between the lists and reorder the
 * right one, and accept writes its order back to the column settings. SelectedFields is shared
 * state: callers may preset it before showing the form and read it after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelriVia.OutlookAddin.Classes;
using Act4Outlook.Shared;

namespace Act4Outlook.OutlookPlugin
{
    public partial class CustomizeColumnsForm : Form
    {
        private ApiHelper _api = ApiHelper.Instance;
        private EntityType _type;

        /// <summary>
        /// The type is stored before InitializeComponent so it is ready when the Load handler later
        /// runs.
        /// </summary>
        public CustomizeColumnsForm(EntityType type)
        {
            _type = type;
            InitializeComponent();
        }

        private String _displayname;
        private string _emailaddress;

        public string ContactName
        {
            get { return _displayname; }
            internal set { _displayname = value; }
        }
        public string ContactEmailAddress
        {
            get { return _emailaddress; }
            internal set { _emailaddress = value; }
        }

        private List<string> _selectedFieldNames;

        public List<string> SelectedFields
        {
            get
            {
                return _selectedFieldNames;
            }
            set { _selectedFieldNames = value; }
        }

        private void btn_accept_Click(object sender, EventArgs e)
        {
            // The right list's order on screen becomes the saved column order.
            this.SelectedFields = lbSelectedFields.Items.Cast<object>().Select(x => x.ToString()).ToList();
            SaveColumns(this.SelectedFields);
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void CustomizeColumnsForm_Load(object sender, EventArgs e)
        {
            // A list preset by the caller wins over the saved settings.
            if (this.SelectedFields == null) this.SelectedFields = LoadColumns();
            lbSelectedFields.Items.AddRange(this.SelectedFields.ToArray());
            // Saved names that no longer appear among the fields stay in the right list, because
            // only the left list is filtered.
            foreach (var fieldName in AllColumns())
            {
                if (this.SelectedFields != null && this.SelectedFields.Contains(fieldName)) continue;
                
                listBoxAll.Items.Add(fieldName);
            }
        }


        /// <summary>
        /// Any type other than Contact, Group or Opportunity maps to "Company", so fields are
        /// filtered by that record type.
        /// </summary>
        private string RecordType => _type == EntityType.Contact ? "Contact" : _type == EntityType.Group ? "Group" : _type == EntityType.Opportunity ? "Opportunity" : "Company";

        /// <summary>The Act! fields of the record type, by display name.</summary>
        private IEnumerable<string> AllColumns() => _api.GetFields().Where(f => f.RecordType == RecordType).Select(f => f.DisplayName);

        /// <summary>The record type's columns in the column settings (ColumnConfigManager), which EntityLinkForm shows.</summary>
        private List<string> LoadColumns()
        {
            // A null configuration or a null column list gives an empty selection rather than an
            // exception.
            var saved = new MelriVia.Config.ColumnConfigManager().LoadConfig() ?? new MelriVia.Config.ColumnConfigItem();
            return (_type == EntityType.Contact ? saved.ContactColumns : _type == EntityType.Group ? saved.GroupColumns
                : _type == EntityType.Opportunity ? saved.OppColumns : saved.CompanyColumns) ?? new List<string>();
        }

        private void SaveColumns(List<string> columns)
        {
            var manager = new MelriVia.Config.ColumnConfigManager();
            // Reloading first keeps the other record types' column lists and replaces only the
            // current type's list.
            var saved = manager.LoadConfig() ?? new MelriVia.Config.ColumnConfigItem();
            if (_type == EntityType.Contact) saved.ContactColumns = columns;
            else if (_type == EntityType.Group) saved.GroupColumns = columns;
            else if (_type == EntityType.Opportunity) saved.OppColumns = columns;
            else saved.CompanyColumns = columns;
            manager.SaveConfig(saved);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            //上調
            int indexInArray = this.lbSelectedFields.SelectedIndex;
            // Nothing to do when no item is selected or the first item is already at the top.
            if (indexInArray == -1 || indexInArray == 0) return;
            // Example: item at index 2 is removed, reinserted at 1, and selection follows it to 1.
            object selIte = lbSelectedFields.Items[indexInArray];
            lbSelectedFields.Items.RemoveAt(indexInArray);
            lbSelectedFields.Items.Insert(indexInArray - 1, selIte);
            lbSelectedFields.SelectedIndex = indexInArray - 1;
        }
        
        private void btn_Down_Click(object sender, EventArgs e)
        {
            int indexArray = this.lbSelectedFields.SelectedIndex;
            //下調
            if (indexArray == -1) return;
            if (this.lbSelectedFields.Items.Count == 0) return;
            // The last item cannot move further down.
            if (indexArray == this.lbSelectedFields.Items.Count - 1) return;

            object selIte = this.lbSelectedFields.Items[indexArray];
            lbSelectedFields.Items.RemoveAt(indexArray);
            lbSelectedFields.Items.Insert(indexArray + 1, selIte);

            //조정된 이후에 위치를 앞으로 하나 이동한다.
            this.lbSelectedFields.SelectedIndex = indexArray + 1;
        }

        private void Btn_add1_Click(object sender, EventArgs e)
        {
            if (this.listBoxAll.SelectedItems.Count >= 1)
            {
                // Only the list's SelectedItem is moved, one item per click.
                add_1();
            }
        }

        private void btn_remove1_Click(object sender, EventArgs e)
        {
            if (this.lbSelectedFields.SelectedItems.Count >= 1)
            {
                object objItem = this.lbSelectedFields.SelectedItem;
                // The left list is sorted, so the returned field lands in alphabetical position,
                // not at the end.
                listBoxAll.Items.Add(objItem);
                this.lbSelectedFields.Items.Remove(objItem);
            }
        }

        private void add_1()
        {
            object objItem = listBoxAll.SelectedItem;
            this.lbSelectedFields.Items.Add(objItem);
            this.listBoxAll.Items.Remove(objItem);
        }

        private void btn_addAll_Click(object sender, EventArgs e)
        {
            // Items are appended after the existing selection in the left list's sorted order.
            foreach (var objItem in this.listBoxAll.Items)
            {
                this.lbSelectedFields.Items.Add(objItem);
            }
            // Clearing happens after the loop, since changing the collection while enumerating it
            // would throw.
            this.listBoxAll.Items.Clear();
        }

        private void btn_removeAll_Click(object sender, EventArgs e)
        {
            foreach (var objItem in this.lbSelectedFields.Items)
            {
                listBoxAll.Items.Add(objItem);
            }
            this.lbSelectedFields.Items.Clear();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way returns Cancel, so nothing is saved.
            this.Close();
        }
    }
}
