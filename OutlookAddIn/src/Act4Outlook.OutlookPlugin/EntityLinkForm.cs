using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act4Outlook.Shared;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using AWAI.Framework.Classes.KAPI;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;

namespace Act4Outlook.OutlookPlugin
{
    /// <summary>Looks up Act! contacts, companies, groups or opportunities and lets the user pick the records to link.
    /// The records are the API's own objects (Contact, Company, Group, Opportunity) or, with KAPI (APIType 1),
    /// MutableEntityExtended. ShowDialog() returns OK when the user accepted the picked records.</summary>
    public partial class EntityLinkForm : Form
    {
        private readonly ConfigurationItem _config;
        private EntityType _lookupType = EntityType.Contact;
        private List<object> _selectedRecords = new List<object>();
        private List<object> _initialRecords;
        private object _originalSelectedRecords;

        public EntityLinkForm(ConfigurationItem config)
        {
            _config = config;
            InitializeComponent();
            SetEntitySelectPanel(EntityType.Contact);
        }

        public EntityLinkForm() : this(null)
        {
        }

        private bool IsKapi => (_config?.APIType ?? ApiHelper.Instance.APIType) == 1;

        /// <summary>The kind of record looked up (Account is Company).</summary>
        public EntityType LookupType
        {
            get => _lookupType;
            set => SetEntitySelectPanel(value);
        }

        /// <summary>Search text put in the search box when the form opens.</summary>
        public string InitialFilter
        {
            get => txtFilter.Text;
            set => txtFilter.Text = value ?? "";
        }

        /// <summary>The picked records; set it before showing the form to start from the caller's records.</summary>
        public List<object> SelectedRecords
        {
            get => _selectedRecords;
            set
            {
                _selectedRecords = value ?? new List<object>();
                if (_initialRecords == null) _initialRecords = new List<object>(_selectedRecords);
                ShowSelectedRecords();
            }
        }

        /// <summary>The records the caller had before the form opened, as the caller's typed list
        /// (List&lt;Contact&gt;, ... or List&lt;MutableEntityExtended&gt;); what the caller keeps on cancel.</summary>
        public object OriginalSelectedRecords
        {
            get
            {
                if (_originalSelectedRecords != null) return _originalSelectedRecords;
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(RecordClass));
                foreach (var record in _initialRecords ?? new List<object>())
                    if (RecordClass.IsInstanceOfType(record)) list.Add(record);
                return list;
            }
            set => _originalSelectedRecords = value;
        }

        public void SetEntitySelectPanel(EntityType type)
        {
            _lookupType = type == EntityType.Account ? EntityType.Company : type;
            string name = _lookupType == EntityType.Opportunity ? "Opportunities" : _lookupType == EntityType.Company ? "Companies" : _lookupType + "s";
            Text = "Link to " + name;
            lblResults.Text = name + " found:";
            lblSelected.Text = "Selected " + name.ToLower() + ":";
            lvResults.Items.Clear();
            _columns = null;
        }

        public void SetCompanyTextboxInput(string companyName) => InitialFilter = companyName;

        private Type RecordClass =>
            IsKapi ? typeof(MutableEntityExtended)
            : _lookupType == EntityType.Company ? typeof(Company)
            : _lookupType == EntityType.Group ? typeof(Group)
            : _lookupType == EntityType.Opportunity ? typeof(Opportunity)
            : typeof(Contact);

        private string RecordTypeName => _lookupType == EntityType.Contact ? "Contact" : _lookupType.ToString();

        private LookupCommand Command =>
            _lookupType == EntityType.Company ? LookupCommand.Companies
            : _lookupType == EntityType.Group ? LookupCommand.Groups
            : _lookupType == EntityType.Opportunity ? LookupCommand.Opportunities
            : LookupCommand.Contacts;

        private List<FieldObject> _columns;

        /// <summary>The result list's columns: those saved in the column settings (ColumnConfigManager, edited by
        /// CustomizeColumnsForm) or else ApiHelper's default columns for the record type.</summary>
        private List<FieldObject> Columns
        {
            get
            {
                if (_columns != null) return _columns;
                var api = ApiHelper.Instance;
                var fields = _lookupType == EntityType.Contact ? api.GetContactFields() : api.GetFields();
                ColumnConfigItem saved = null;
                try { saved = new ColumnConfigManager().LoadConfig(); } catch (Exception) { }
                var names = saved == null ? null
                    : _lookupType == EntityType.Company ? saved.CompanyColumns
                    : _lookupType == EntityType.Group ? saved.GroupColumns
                    : _lookupType == EntityType.Opportunity ? saved.OppColumns
                    : saved.ContactColumns;
                if (names != null && names.Count > 0)
                    return _columns = names.Select(n => fields.FirstOrDefault(f => f.DisplayName == n && (f.RecordType ?? RecordTypeName) == RecordTypeName)
                                                    ?? fields.FirstOrDefault(f => string.Equals(f.Name, n, StringComparison.OrdinalIgnoreCase)))
                        .Where(f => f != null).Select(f => new FieldObject { FieldName = f.Name, FieldCaption = f.DisplayName }).ToList();
                return _columns = _lookupType == EntityType.Company ? api.GetDefaultCompanyColumns(fields)
                    : _lookupType == EntityType.Group ? api.GetDefaultGroupColumns(fields)
                    : _lookupType == EntityType.Opportunity ? api.GetDefaultOpportunityColumns(fields)
                    : api.GetDefaultContactColumns(fields);
            }
        }

        /// <summary>Looks the records up with the filter text and lists them.</summary>
        public void Search()
        {
            var found = ((IEnumerable)ApiHelper.Instance.LookupEntities(new EntityLookupObject { FilterText = txtFilter.Text.Trim() }, Command)
                         ?? new List<object>()).Cast<object>().Select(ToRecord).ToList();
            lvResults.BeginUpdate();
            lvResults.Items.Clear();
            lvResults.Columns.Clear();
            foreach (var column in Columns)
                lvResults.Columns.Add(column.FieldCaption, 150);
            foreach (var record in found)
            {
                var item = new ListViewItem(Columns.Select(c => Convert.ToString(FieldValue(record, c.FieldName)) ?? "").ToArray()) { Tag = record };
                lvResults.Items.Add(item);
            }
            lvResults.EndUpdate();
        }

        /// <summary>With KAPI, the API's record becomes the KAPI entity of the same record.</summary>
        private object ToRecord(object apiRecord)
        {
            if (!IsKapi) return apiRecord;
            var id = RecordId(apiRecord);
            if (_lookupType == EntityType.Contact)
                return KapiHelper.Instance.GetContactByID(id);
            var entity = new MutableEntityExtended { ID = id };
            foreach (var p in apiRecord.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.GetIndexParameters().Length == 0 && (p.PropertyType == typeof(string) || p.PropertyType.IsValueType))
                    entity.Fields[p.Name] = p.GetValue(apiRecord);
            if (apiRecord is RecordBase rb)
                foreach (var custom in rb.CustomFields) entity.Fields[custom.Key] = custom.Value;
            return entity;
        }

        private static Guid RecordId(object record) =>
            record is MutableEntityExtended e ? e.ID : record is RecordBase r ? r.ID : Guid.Empty;

        private static object FieldValue(object record, string fieldName)
        {
            if (record is MutableEntityExtended e) return e.GetFieldValue(fieldName);
            var p = record.GetType().GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(record);
            return record is RecordBase r && r.CustomFields.TryGetValue(fieldName, out var v) ? v : null;
        }

        private void ShowSelectedRecords()
        {
            lbSelected.Items.Clear();
            foreach (var record in _selectedRecords) lbSelected.Items.Add(record);
        }

        /// <summary>Adds the records picked in the result list to the selected ones (each record once).</summary>
        public void AddPicked()
        {
            foreach (ListViewItem item in lvResults.SelectedItems)
                if (!_selectedRecords.Any(r => RecordId(r) == RecordId(item.Tag)))
                    _selectedRecords.Add(item.Tag);
            ShowSelectedRecords();
        }

        private void RemovePicked()
        {
            foreach (var record in lbSelected.SelectedItems.Cast<object>().ToList())
                _selectedRecords.Remove(record);
            ShowSelectedRecords();
        }

        private void EntityLinkForm_Load(object sender, EventArgs e)
        {
            try
            {
                Search();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e) => EntityLinkForm_Load(sender, e);

        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.SuppressKeyPress = true;
            btnSearch_Click(sender, e);
        }

        private void btnAdd_Click(object sender, EventArgs e) => AddPicked();

        private void lvResults_DoubleClick(object sender, EventArgs e) => AddPicked();

        private void btnRemove_Click(object sender, EventArgs e) => RemovePicked();

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_selectedRecords.Count == 0) AddPicked();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
