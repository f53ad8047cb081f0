/*
 * Builds a contact from a two-column grid of field names and values and saves it to one of two
 * backends, chosen by configItem.APIType (0 or 1). On load, and again when the field selection
 * dialog's accept button is clicked, the form rereads config into conf_Item. LoadActFields then
 * drops grid rows whose names are not in the selected list and adds rows for selected fields
 * fetched from the backend, prefilling some of them from ContactEmailAddress or ContactName.
 * btnCreate_Click reads every row with a value. For type 0 it writes the values onto a Contact
 * through reflection; for type 1 it puts them into a dictionary keyed by field alias. It can also
 * create a company and link it, then closes the form. ContactName and ContactEmailAddress must be
 * set before the form loads for the prefills to appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AWAI.Framework.Classes;
using MelriVia.Config;
using KAPI.Classes.Fields;
using System.Globalization;
using System.Reflection;
using MelriVia.OutlookAddin.Classes;
using MelriVia.OutlookAddin.Controls;
using Act4Outlook.Shared;
using Newtonsoft.Json;
using AWAI.Framework.Classes.KAPI.Phones;
using AWAI.Framework.Classes.KAPI;
using AWAI.Framework.Classes.Companies;

namespace Act4Outlook.OutlookPlugin
{
    /// <summary>
    /// A modal Windows Forms dialog; every backend call it makes goes through the ApiHelper or
    /// KapiHelper singletons.
    /// </summary>
    public class CreateContactForm : Form
    {
        private List<ActFieldObject> _lstCustomFields;
        public List<ActFieldObject> SelectedLstFields
        {
            get { return _lstCustomFields; }
            set { _lstCustomFields = value; }
        }
        /// <summary>
        /// Constructor-supplied config. Its APIType alone picks the backend branch everywhere in
        /// this form, while conf_Item supplies the selected field list.
        /// </summary>
        private readonly ConfigurationItem configItem;
        private ConfigManager _configManager;
        /// <summary>
        /// Replaced on each reload by ConfigManager.LoadConfig(); when that returns null, it keeps
        /// its previous value, or falls back to configItem the first time.
        /// </summary>
        public ConfigurationItem conf_Item;
        private ContactFieldSelectForm _contactFieldSelectForm;
        public string ContactName { get; set; }
        public string ContactEmailAddress { get; set; }
        // the label the ribbon commands blank
        public Label lblNoContacts => label1;
        /// <summary>
        /// Backend field definitions cached by the last LoadActFields for type 0.
        /// WriteValueToContact and the selection dialog read them.
        /// </summary>
        private List<Field> lstAWAPIContactFields;
        /// <summary>
        /// Type 1 counterpart of lstAWAPIContactFields. The selection dialog reads it, while
        /// btnCreate_Click validates against KapiHelper.Instance.ContactFields instead.
        /// </summary>
        private List<DBField> lstAWMDBContactFields;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFieldName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFieldValue;
        private System.Windows.Forms.Button btn_Setting;
        private System.Windows.Forms.CheckBox cb_SelectContactCompany;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Both lists start empty rather than null, so code reading them before LoadActFields runs
        /// sees no fields instead of failing.
        /// </summary>
        public CreateContactForm(ConfigurationItem config)
        {
            _configManager = new ConfigManager();
            lstAWAPIContactFields = new List<Field>();
            lstAWMDBContactFields = new List<DBField>();
            configItem = config;
            InitializeComponent();
        }
        /// <summary>
        /// Wired to Form.Load in InitializeComponent, so the grid is filled when the dialog is
        /// first shown.
        /// </summary>
        private void CreateContactForm_Load(object sender, EventArgs e)
        {
            LoadSelectedFields();
        }
        private void LoadSelectedFields()
        {
            // Fallback chain: LoadConfig() wins when non-null. Otherwise the current conf_Item is
            // kept, and on the first load, when conf_Item is still null, configItem is used.
            conf_Item = _configManager.LoadConfig() ?? conf_Item ?? configItem;
            // With the user's new-row line disabled, every row has a non-null name cell, which the
            // ToString() calls in LoadActFields depend on.
            dgv.AllowUserToAddRows = false;
            LoadActFields();
            dgv.Refresh();
        }
        private void LoadActFields()
        {
            // Type 0 branch. An APIType other than 0 or 1 leaves the grid untouched.
            if (configItem.APIType == 0)
            {
                lstAWAPIContactFields = ApiHelper.Instance.GetContactFields();
                var emailString = FormsRes.Email;
                var phoneString = FormsRes.Phone;

                // First pass collects indices of rows whose name cell is not in the selected list.
                // When the selected list is empty, every row is collected, so the grid is cleared
                // before the full rebuild below.
                List<int> lstRowsToRemove = new List<int>();
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    string cellItem = row.Cells[0].Value.ToString();
                    if (conf_Item.SelectedContactField.Contains(cellItem))
                        continue;

                    lstRowsToRemove.Add(row.Index);
                }
                if (lstRowsToRemove.Count > 0)
                {
                    // Removal runs from the highest collected index down. Removing rows 1 and 3
                    // front to back would shift old row 3 to index 2 after the first removal, so
                    // the wrong row would go.
                    for (int i = lstRowsToRemove.Count - 1; i >= 0; i--)
                    {
                        dgv.Rows.RemoveAt(lstRowsToRemove[i]);
                    }
                }
                // A non-empty selection adds only the selected fields that are still missing. An
                // empty selection falls through to adding every backend field.
                if (conf_Item.SelectedContactField.Count > 0)
                {
                    foreach (var ActField in conf_Item.SelectedContactField)
                    {
                        foreach (var CustomField in lstAWAPIContactFields)
                        {
                            // Presence is rechecked against the live grid for each pair of
                            // selected field and backend field, so rows added earlier in this loop
                            // count.
                            bool isInDataGrid = false;
                            foreach (DataGridViewRow dgvRow in dgv.Rows)
                            {
                                if (dgvRow.Cells[0].Value.ToString() == ActField)
                                {
                                    isInDataGrid = true;
                                }
                            }

                            //If field is not defined on dgv
                            if (!isInDataGrid)
                            {
                                // Exact, case-sensitive match of DisplayName against the selected
                                // name. An empty selected name never adds a row.
                                if (CustomField.DisplayName == ActField && ActField != "")
                                {
                                    // Prefill is chosen by comparing ColumnName with the resource
                                    // strings FormsRes.Email and FormsRes.Phone. Every other row
                                    // starts empty, so btnCreate_Click skips it unless the user
                                    // types a value.
                                    if (CustomField.ColumnName == emailString)
                                    {
                                        // Type 0 stores the Field object itself in the name cell.
                                        // GetValue later turns it into text with ToString(), and
                                        // that text is what WriteValueToContact matches against
                                        // DisplayName.
                                        dgv.Rows.Add(new object[] { CustomField, ContactEmailAddress });
                                    }
                                    else if (CustomField.ColumnName == phoneString)
                                    {
                                        dgv.Rows.Add(new object[] { CustomField, ContactName });
                                    }
                                    else
                                    {
                                        dgv.Rows.Add(new object[] { CustomField, "" });
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The grid was emptied by the removal pass when nothing is selected, so adding
                    // all fields here creates no duplicates.
                    foreach (var CustomField in lstAWAPIContactFields)
                    {
                        if (CustomField.ColumnName == emailString)
                        {
                            dgv.Rows.Add(new object[] { CustomField, ContactEmailAddress });
                        }
                        else if (CustomField.ColumnName == phoneString)
                        {
                            dgv.Rows.Add(new object[] { CustomField, ContactName });
                        }
                        else
                        {
                            dgv.Rows.Add(new object[] { CustomField, "" });
                        }
                    }
                }
            }
            else if (configItem.APIType == 1)
            {
                // Type 1 branch. It follows the same prune-then-add steps as type 0, but the name
                // cell holds DisplayName as a string.
                lstAWMDBContactFields = KapiHelper.Instance.GetContactFields();
                var emailString = FormsRes.Email;
                var phoneString = FormsRes.Phone;
                List<int> lstRowsToRemove = new List<int>();
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    string cellItem = row.Cells[0].Value.ToString();
                    if (conf_Item.SelectedContactField.Contains(cellItem))
                        continue;

                    lstRowsToRemove.Add(row.Index);
                }
                if (lstRowsToRemove.Count > 0)
                {
                    for (int i = lstRowsToRemove.Count - 1; i >= 0; i--)
                    {
                        dgv.Rows.RemoveAt(lstRowsToRemove[i]);
                    }
                }
                if (conf_Item.SelectedContactField.Count > 0)
                {
                    foreach (var ActField in conf_Item.SelectedContactField)
                    {
                        foreach (var CustomField in lstAWMDBContactFields)
                        {
                            // Because the name cell holds the DisplayName string, a row added
                            // earlier in the loop is found here. A display name that appears twice
                            // in the backend list therefore gets only one row.
                            bool isInDataGrid = false;
                            foreach (DataGridViewRow dgvRow in dgv.Rows)
                            {
                                if (dgvRow.Cells[0].Value.ToString() == ActField)
                                {
                                    isInDataGrid = true;
                                }
                            }
                            if (!isInDataGrid)
                            {
                                if (CustomField.DisplayName == ActField && ActField != "")
                                {
                                    if (CustomField.ColumnName == emailString)
                                    {
                                        dgv.Rows.Add(new object[] { CustomField.DisplayName, ContactEmailAddress });
                                    }
                                    else if (CustomField.ColumnName == phoneString)
                                    {
                                        dgv.Rows.Add(new object[] { CustomField.DisplayName, ContactName });
                                    }
                                    else
                                    {
                                        dgv.Rows.Add(new object[] { CustomField.DisplayName, "" });
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (var CustomField in lstAWMDBContactFields)
                    {
                        if (CustomField.ColumnName == emailString)
                        {
                            dgv.Rows.Add(new object[] { CustomField.DisplayName, ContactEmailAddress });
                        }
                        else if (CustomField.ColumnName == phoneString)
                        {
                            dgv.Rows.Add(new object[] { CustomField.DisplayName, ContactName });
                        }
                        else
                        {
                            dgv.Rows.Add(new object[] { CustomField.DisplayName, "" });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handling DataError with an empty body suppresses the DataGridView's default error dialog
        /// for cell value errors; the bad value is simply not committed.
        /// </summary>
        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            return;
        }
        /// <summary>
        /// Maps a null cell to "", so an untouched value cell counts as empty and its row is
        /// skipped on create.
        /// </summary>
        private string GetValue(object o)
        {
            if (o != null)
                return o.ToString();
            else
                return "";
        }
        /// <summary>
        /// Looks up the current region's two-letter name in upper case. If the region is not in the
        /// table, it uses the "US" entry instead.
        /// </summary>
        private string GetCountryPhoneCode()
        {
            string countryISO3166;
            countryISO3166 = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            return getCountryCode(countryISO3166.ToUpper()) ?? getCountryCode("US");
        }

        /// <summary>
        /// Rebuilds the whole table on every call and returns null for a key it lacks. Dictionary
        /// lookups are ordinal and case-sensitive, which is why GetCountryPhoneCode upper-cases the
        /// key.
        /// </summary>
        private string getCountryCode(string ISO3166)
        {
            Dictionary<string, string> dictionaryPhoneCodes = new Dictionary<string, string>();
            dictionaryPhoneCodes.Add("AX", "466");
            dictionaryPhoneCodes.Add("AL", "355");
            dictionaryPhoneCodes.Add("DE", "049");
            dictionaryPhoneCodes.Add("AD", "376");
            dictionaryPhoneCodes.Add("AO", "244");
            dictionaryPhoneCodes.Add("AI", "264");
            dictionaryPhoneCodes.Add("AQ", "672");
            dictionaryPhoneCodes.Add("AG", "268");
            dictionaryPhoneCodes.Add("SA", "966");
            dictionaryPhoneCodes.Add("DZ", "213");
            dictionaryPhoneCodes.Add("AR", "054");
            dictionaryPhoneCodes.Add("AM", "374");
            dictionaryPhoneCodes.Add("AW", "297");
            dictionaryPhoneCodes.Add("AU", "061");
            dictionaryPhoneCodes.Add("AT", "043");
            dictionaryPhoneCodes.Add("AZ", "994");
            dictionaryPhoneCodes.Add("BS", "242");
            dictionaryPhoneCodes.Add("BD", "880");
            dictionaryPhoneCodes.Add("BB", "246");
            dictionaryPhoneCodes.Add("BH", "973");
            dictionaryPhoneCodes.Add("BE", "032");
            dictionaryPhoneCodes.Add("BZ", "501");
            dictionaryPhoneCodes.Add("BJ", "229");
            dictionaryPhoneCodes.Add("BM", "441");
            dictionaryPhoneCodes.Add("BT", "975");
            dictionaryPhoneCodes.Add("BO", "591");
            dictionaryPhoneCodes.Add("BA", "387");
            dictionaryPhoneCodes.Add("BW", "267");
            dictionaryPhoneCodes.Add("BR", "055");
            dictionaryPhoneCodes.Add("BN", "673");
            dictionaryPhoneCodes.Add("BG", "359");
            dictionaryPhoneCodes.Add("BF", "226");
            dictionaryPhoneCodes.Add("BI", "257");
            dictionaryPhoneCodes.Add("KH", "855");
            dictionaryPhoneCodes.Add("CM", "237");
            dictionaryPhoneCodes.Add("CA", "049");
            dictionaryPhoneCodes.Add("CV", "238");
            dictionaryPhoneCodes.Add("TD", "235");
            dictionaryPhoneCodes.Add("CL", "056");
            dictionaryPhoneCodes.Add("CN", "086");
            dictionaryPhoneCodes.Add("CY", "357");
            dictionaryPhoneCodes.Add("CO", "057");
            dictionaryPhoneCodes.Add("KM", "269");
            dictionaryPhoneCodes.Add("KR", "082");
            dictionaryPhoneCodes.Add("KP", "850");
            dictionaryPhoneCodes.Add("CR", "506");
            dictionaryPhoneCodes.Add("CI", "225");
            dictionaryPhoneCodes.Add("CU", "053");
            dictionaryPhoneCodes.Add("HR", "033");
            dictionaryPhoneCodes.Add("DK", "045");
            dictionaryPhoneCodes.Add("ES", "034");
            dictionaryPhoneCodes.Add("EE", "372");
            dictionaryPhoneCodes.Add("US", "001");
            dictionaryPhoneCodes.Add("ET", "251");
            dictionaryPhoneCodes.Add("PH", "063");
            dictionaryPhoneCodes.Add("FI", "035");
            dictionaryPhoneCodes.Add("FR", "033");
            dictionaryPhoneCodes.Add("GA", "241");
            dictionaryPhoneCodes.Add("GM", "220");
            dictionaryPhoneCodes.Add("GH", "233");
            dictionaryPhoneCodes.Add("GI", "350");
            dictionaryPhoneCodes.Add("GR", "030");
            dictionaryPhoneCodes.Add("GL", "299");
            dictionaryPhoneCodes.Add("GP", "590");
            dictionaryPhoneCodes.Add("GU", "0167");
            dictionaryPhoneCodes.Add("GT", "502");
            dictionaryPhoneCodes.Add("GF", "594");
            dictionaryPhoneCodes.Add("GN", "224");
            dictionaryPhoneCodes.Add("GQ", "240");
            dictionaryPhoneCodes.Add("GW", "245");
            dictionaryPhoneCodes.Add("GY", "592");
            dictionaryPhoneCodes.Add("HT", "509");
            dictionaryPhoneCodes.Add("HN", "504");
            dictionaryPhoneCodes.Add("HU", "036");
            dictionaryPhoneCodes.Add("IN", "091");
            dictionaryPhoneCodes.Add("ID", "062");
            dictionaryPhoneCodes.Add("IQ", "744");
            dictionaryPhoneCodes.Add("IR", "0120");
            dictionaryPhoneCodes.Add("IE", "441");
            dictionaryPhoneCodes.Add("IS", "354");
            dictionaryPhoneCodes.Add("IL", "972");
            dictionaryPhoneCodes.Add("IT", "039");
            dictionaryPhoneCodes.Add("JM", "870");
            dictionaryPhoneCodes.Add("JP", "080");
            dictionaryPhoneCodes.Add("JO", "856");
            dictionaryPhoneCodes.Add("AE", "971");
            dictionaryPhoneCodes.Add("KZ", "022");
            dictionaryPhoneCodes.Add("KE", "761");
            dictionaryPhoneCodes.Add("KG", "0312");
            dictionaryPhoneCodes.Add("KI", "686");
            dictionaryPhoneCodes.Add("XK", "049");
            dictionaryPhoneCodes.Add("KW", "965");
            dictionaryPhoneCodes.Add("LA", "856");
            dictionaryPhoneCodes.Add("LS", "266");
            dictionaryPhoneCodes.Add("LV", "371");
            dictionaryPhoneCodes.Add("LB", "961");
            dictionaryPhoneCodes.Add("LR", "231");
            dictionaryPhoneCodes.Add("LY", "218");
            dictionaryPhoneCodes.Add("LI", "041");
            dictionaryPhoneCodes.Add("LT", "370");
            dictionaryPhoneCodes.Add("LU", "035");
            dictionaryPhoneCodes.Add("MK", "389");
            dictionaryPhoneCodes.Add("MG", "261");
            dictionaryPhoneCodes.Add("MY", "015");
            dictionaryPhoneCodes.Add("MW", "265");
            dictionaryPhoneCodes.Add("MV", "960");
            dictionaryPhoneCodes.Add("ML", "223");
            dictionaryPhoneCodes.Add("MT", "356");
            dictionaryPhoneCodes.Add("MA", "212");
            dictionaryPhoneCodes.Add("MQ", "596");
            dictionaryPhoneCodes.Add("MU", "230");
            dictionaryPhoneCodes.Add("MR", "222");
            dictionaryPhoneCodes.Add("YT", "262");
            dictionaryPhoneCodes.Add("MX", "052");
            dictionaryPhoneCodes.Add("FM", "691");
            dictionaryPhoneCodes.Add("MD", "0373");
            dictionaryPhoneCodes.Add("MC", "377");
            dictionaryPhoneCodes.Add("MN", "967");
            dictionaryPhoneCodes.Add("ME", "382");
            dictionaryPhoneCodes.Add("MS", "165");
            dictionaryPhoneCodes.Add("MZ", "258");
            dictionaryPhoneCodes.Add("MM", "095");
            dictionaryPhoneCodes.Add("NA", "0264");
            dictionaryPhoneCodes.Add("NR", "674");
            dictionaryPhoneCodes.Add("NP", "977");
            dictionaryPhoneCodes.Add("NI", "505");
            dictionaryPhoneCodes.Add("NE", "227");
            dictionaryPhoneCodes.Add("NG", "234");
            dictionaryPhoneCodes.Add("NF", "672");
            dictionaryPhoneCodes.Add("NO", "047");
            dictionaryPhoneCodes.Add("NC", "687");
            dictionaryPhoneCodes.Add("NZ", "064");
            dictionaryPhoneCodes.Add("OM", "968");
            dictionaryPhoneCodes.Add("NL", "031");
            dictionaryPhoneCodes.Add("PK", "092");
            dictionaryPhoneCodes.Add("PW", "680");
            dictionaryPhoneCodes.Add("PA", "0190");
            dictionaryPhoneCodes.Add("PG", "675");
            dictionaryPhoneCodes.Add("PY", "595");
            dictionaryPhoneCodes.Add("PE", "051");
            dictionaryPhoneCodes.Add("PL", "048");
            dictionaryPhoneCodes.Add("PT", "035");
            dictionaryPhoneCodes.Add("QA", "974");
            dictionaryPhoneCodes.Add("GB", "044");
            dictionaryPhoneCodes.Add("CF", "236");
            dictionaryPhoneCodes.Add("CZ", "420");
            dictionaryPhoneCodes.Add("ZA", "027");
            dictionaryPhoneCodes.Add("CG", "242");
            dictionaryPhoneCodes.Add("CD", "243");
            dictionaryPhoneCodes.Add("DO", "809");
            dictionaryPhoneCodes.Add("RE", "262");
            dictionaryPhoneCodes.Add("RW", "250");
            dictionaryPhoneCodes.Add("RO", "040");
            dictionaryPhoneCodes.Add("RU", "07");
            dictionaryPhoneCodes.Add("RS", "0122");
            dictionaryPhoneCodes.Add("SV", "503");
            dictionaryPhoneCodes.Add("WS", "685");
            dictionaryPhoneCodes.Add("SN", "221");
            dictionaryPhoneCodes.Add("SC", "248");
            dictionaryPhoneCodes.Add("SL", "232");
            dictionaryPhoneCodes.Add("SG", "065");
            dictionaryPhoneCodes.Add("SO", "0252");
            dictionaryPhoneCodes.Add("LK", "094");
            dictionaryPhoneCodes.Add("SZ", "268");
            dictionaryPhoneCodes.Add("SK", "00421");
            dictionaryPhoneCodes.Add("SE", "046");
            dictionaryPhoneCodes.Add("CH", "041");
            dictionaryPhoneCodes.Add("TH", "0124");
            dictionaryPhoneCodes.Add("TZ", "255");
            dictionaryPhoneCodes.Add("TG", "228");
            dictionaryPhoneCodes.Add("TO", "676");
            dictionaryPhoneCodes.Add("TT", "001");
            dictionaryPhoneCodes.Add("TN", "216");
            dictionaryPhoneCodes.Add("TM", "0993");
            dictionaryPhoneCodes.Add("TR", "090");
            dictionaryPhoneCodes.Add("TV", "688");
            dictionaryPhoneCodes.Add("UA", "038");
            dictionaryPhoneCodes.Add("UG", "0256");
            dictionaryPhoneCodes.Add("UY", "059");
            dictionaryPhoneCodes.Add("UZ", "090");
            dictionaryPhoneCodes.Add("VU", "678");
            dictionaryPhoneCodes.Add("VA", "039");
            dictionaryPhoneCodes.Add("VE", "0414");
            dictionaryPhoneCodes.Add("VN", "090");
            dictionaryPhoneCodes.Add("YE", "967");
            dictionaryPhoneCodes.Add("ZM", "095");
            dictionaryPhoneCodes.Add("ZW", "026");

            if (dictionaryPhoneCodes.ContainsKey(ISO3166))
                return dictionaryPhoneCodes[ISO3166];

            return null;
        }

        /// <summary>
        /// Builds and saves the contact for the active backend. Any exception is caught below, so a
        /// failed create leaves the form open with the grid intact.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (configItem.APIType == 0)
                {
                    var newContact = new Contact();
                    newContact.CustomFields = new Dictionary<string, object>();
                    // Each int.Parse call redoes the region lookup and parse. Leading zeros in the
                    // table strings are lost in the int; a string such as "0NN" becomes the number
                    // NN.
                    newContact.BusinessCountryCode = int.Parse(GetCountryPhoneCode());
                    newContact.HomeCountryCode = int.Parse(GetCountryPhoneCode());
                    newContact.AlternateCountryCode = int.Parse(GetCountryPhoneCode());
                    newContact.MobileCountryCode = int.Parse(GetCountryPhoneCode());
                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        string fieldName;
                        string fieldValue;

                        // The name text must equal a field's DisplayName for WriteValueToContact
                        // to write anything; non-matching names are ignored there.
                        fieldName = GetValue(row.Cells[0].Value);
                        fieldValue = GetValue(row.Cells[1].Value);

                        //Skip rows with empty values
                        if (string.IsNullOrEmpty(fieldValue))
                            continue;

                        WriteValueToContact(newContact, fieldValue, fieldName);
                    }

                    // The company is created after the grid values are written, so it uses
                    // whatever Company value the rows set, and its ID is attached before the
                    // contact is saved.
                    if (cb_SelectContactCompany.Checked)
                    {
                        var relatedCompany = ApiHelper.Instance.CreateCompany(newContact.Company);
                        newContact.CompanyID = relatedCompany.ID.ToString();
                    }

                    //Create
                    ApiHelper.Instance.CreateContact(newContact);
                    // Runs only if every step above succeeded; an exception skips straight to the
                    // catch with the form still open.
                    MessageBox.Show("The contact has been created.", FormsRes.CreateContactFormCreateContact, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
                else if (configItem.APIType == 1)
                {
                    MutableEntityExtended contactFields = new MutableEntityExtended();
                    contactFields.Fields = new Dictionary<string, object>();
                    // Type 1 validates row names against KapiHelper.Instance.ContactFields,
                    // matching DisplayName case-insensitively through ToLower on both sides.
                    List<DBField> validContactFields = KapiHelper.Instance.ContactFields;

                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        string fieldName;
                        string fieldValue;

                        fieldName = GetValue(row.Cells[0].Value);
                        fieldValue = GetValue(row.Cells[1].Value);

                        //Get dbField with matching name
                        DBField dbField = validContactFields.FirstOrDefault(dr => dr.DisplayName.ToLower() == fieldName.ToLower());

                        //Skip rows with empty values
                        if (string.IsNullOrEmpty(fieldValue))
                            continue;

                        // Phone-typed fields are sent as the JSON form of a PhoneNumber whose
                        // RawNumber holds the typed text; other values go in as plain strings
                        // keyed by dbField.Alias.
                        if (dbField.FieldType == AWAI.Framework.Classes.FieldType.Phone)
                        {
                            PhoneNumber _auxPhone = new PhoneNumber();
                            _auxPhone.RawNumber = fieldValue;
                            fieldValue = JsonConvert.SerializeObject(_auxPhone);
                        }

                        ((Dictionary<string, object>)contactFields.Fields).Add(dbField.Alias, fieldValue);
                    }

                    //Create
                    var createdContactId = KapiHelper.Instance.CreateContact(contactFields);

                    //Check if assign Company
                    if (cb_SelectContactCompany.Checked)
                    {
                        // Reads the value stored under the key "Company" in the built field set;
                        // the null-conditional yields null when nothing is found.
                        string companyNameString = contactFields.GetFieldValue("Company")?.ToString();
                        // Unlike type 0, the company is created after the contact exists and
                        // linked to it by the two IDs.
                        Guid relatedCompanyId = KapiHelper.Instance.CreateCompany(companyNameString);
                        KapiHelper.Instance.AssignContactToCompany(createdContactId, relatedCompanyId);
                    }

                    MessageBox.Show("The contact has been created.", FormsRes.CreateContactFormCreateContact, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text only. Work done before the throw, such as a company
                // already created, is not undone here.
                MessageBox.Show(ex.Message, FormsRes.CreateContactFormCreateContact, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Maps one grid row onto the Contact. For example, a field Name of "contact_mobile_number"
        /// loses "contact_" to become "mobile_number", then its 7-character "_number" suffix to
        /// become "mobile". Names containing BusinessAddress or HomeAddress are routed to the
        /// address objects instead. Names that are empty or match no cached field leave the contact
        /// unchanged.
        /// </summary>
        private void WriteValueToContact(Contact contact, string fieldValue, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
                return;

            Field CurrentField = lstAWAPIContactFields.FirstOrDefault(dr => dr.DisplayName == fieldName);
            if (CurrentField == null)
                return;

            string tmpFieldName = "";
            // Replace removes every occurrence of "contact_", not only a leading one. The
            // "_number" suffix is cut only in this branch.
            if (CurrentField.Name.Contains("contact_"))
            {
                tmpFieldName = CurrentField.Name.Replace("contact_", "");
                if (tmpFieldName.EndsWith("_number"))
                    tmpFieldName = tmpFieldName.Substring(0, tmpFieldName.Length - 7);
            }
            else if (CurrentField.Name.Contains("BusinessAddress"))
            {
                // Each address object is created on first use, so rows for several parts of one
                // address all write into the same Address.
                if (contact.BusinessAddress == null)
                    contact.BusinessAddress = new Address();
                WriteAddressFields(contact.BusinessAddress, fieldValue, CurrentField);
                return;
            }
            else if (CurrentField.Name.Contains("HomeAddress"))
            {
                if (contact.HomeAddress == null)
                    contact.HomeAddress = new Address();
                WriteAddressFields(contact.HomeAddress, fieldValue, CurrentField);
                return;
            }
            else
            {
                tmpFieldName = CurrentField.Name;
            }

            // Date, DateTime and AnnualEvent fields all take the date path, which converts to UTC
            // and stores text.
            bool isDate = CurrentField.Type == AWAI.Framework.Classes.FieldType.Date
                || CurrentField.Type == AWAI.Framework.Classes.FieldType.DateTime
                || CurrentField.Type == AWAI.Framework.Classes.FieldType.AnnualEvent;

            //Get Contact property
            PropertyInfo result = typeof(Contact).GetProperty(tmpFieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            // The property lookup ignores case, so "mobile" finds a public instance property named
            // Mobile. Names with no matching property go to CustomFields instead.
            if (result != null)
            {
                //Non Custom field
                if (isDate)
                {
                    // DateTimeOffset.Parse uses the current culture and throws on unparseable
                    // text. The value is converted to UTC and assigned as a string built from its
                    // default format.
                    var TempDate = DateTimeOffset.Parse(fieldValue);
                    var TempDateInUTC = TempDate.ToUniversalTime();
                    result.SetValue(contact, string.Format("{0}", TempDateInUTC));
                    return;
                }

                // A non-string property is treated as generic and unwrapped to its first type
                // argument, so int? becomes int. A non-generic non-string type has no argument at
                // index 0 and throws.
                Type propertyType = result.PropertyType;
                if (propertyType != typeof(string))
                    propertyType = propertyType.GetGenericArguments()[0];

                // Takes the first public method named Parse and passes the text as its one
                // argument. Parse is static, so the contact passed as the Invoke target is
                // ignored.
                MethodInfo parseMethod = propertyType.GetMethods().FirstOrDefault(x => x.Name == "Parse");
                if (parseMethod != null)
                {
                    object parsedObj = parseMethod.Invoke(contact, new object[] { fieldValue });
                    // The parsed value is converted to the unwrapped type. A plain value can be
                    // assigned to a Nullable property through SetValue, since it boxes the same
                    // way.
                    result.SetValue(contact, System.Convert.ChangeType(parsedObj, propertyType));
                }
                else
                {
                    object convertedObj;

                    // Types without a Parse method, string included, go through Convert.ChangeType
                    // from the text.
                    convertedObj = System.Convert.ChangeType(fieldValue, propertyType);

                    result.SetValue(contact, convertedObj);
                }
            }
            else
            {
                //Custom Fields
                if (isDate)
                {
                    // Custom fields are keyed by the field's Name after the mapping above.
                    // Dictionary.Add throws if the same key is written twice.
                    var TempDateInUTC = DateTimeOffset.Parse(fieldValue).ToUniversalTime();
                    contact.CustomFields.Add(tmpFieldName, string.Format("{0}", TempDateInUTC));
                }
                else
                {
                    // ApiHelper converts non-date custom values according to the field's declared
                    // type.
                    contact.CustomFields.Add(tmpFieldName, ApiHelper.Instance.ConvertValue(CurrentField.Type, fieldValue));
                }
            }
        }

        /// <summary>
        /// Picks the address part by the ending of the field Name, compared with resource strings.
        /// The checks run in order and the first match wins; a name matching none of them leaves
        /// the address unchanged.
        /// </summary>
        private static void WriteAddressFields(Address addr, string fieldValue, AWAI.Framework.Classes.Field currentField)
        {
            if (currentField.Name.EndsWith(FormsRes.AddressLine1))
            {
                addr.Line1 = fieldValue;
            }
            else if (currentField.Name.EndsWith(FormsRes.AddressLine2))
            {
                addr.Line2 = fieldValue;
            }
            else if (currentField.Name.EndsWith(FormsRes.AddressLine3))
            {
                addr.Line3 = fieldValue;
            }
            else if (currentField.Name.EndsWith(FormsRes.City))
            {
                addr.City = fieldValue;
            }
            else if (currentField.Name.EndsWith(FormsRes.State))
            {
                addr.State = fieldValue;
            }
            else if (currentField.Name.EndsWith(FormsRes.Country))
            {
                addr.Country = fieldValue;
            }
            else if (currentField.Name.EndsWith(FormsRes.PostalCode))
            {
                addr.PostalCode = fieldValue;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Public so it can be attached to the selection dialog's accept button. It repeats
        /// LoadSelectedFields, so the grid follows whatever LoadConfig now returns.
        /// </summary>
        public void btn_Accept_Click(object sender, EventArgs e)
        {
            conf_Item = _configManager.LoadConfig() ?? conf_Item ?? configItem;
            dgv.AllowUserToAddRows = false;
            LoadActFields();
            dgv.Refresh();
        }
        /// <summary>
        /// Builds a new dialog on each click and hands it the display names from the cached backend
        /// field list. The accept handler is attached before ShowDialog, so it can run while the
        /// dialog is modal.
        /// </summary>
        private void btn_Setting_Click(object sender, EventArgs e)
        {
            _contactFieldSelectForm = new ContactFieldSelectForm();
            if (configItem.APIType == 0)
            {
                _contactFieldSelectForm._lstContactFields = lstAWAPIContactFields.Select(x => x.DisplayName).ToList();
            }
            else if (configItem.APIType == 1)
            {
                _contactFieldSelectForm._lstContactFields = lstAWMDBContactFields.Select(x => x.DisplayName).ToList();
            }
            _contactFieldSelectForm.btn_accept.Click += new EventHandler(btn_Accept_Click);
            _contactFieldSelectForm.ShowDialog();
        }

        /// <summary>
        /// Standard designer disposal: releases the components container when disposing, then
        /// defers to Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The name column is read-only and the value column is edited on entry.
        /// Load, DataError and the button handlers are wired here, so InitializeComponent must run
        /// before the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateContactForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.colFieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFieldValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn_Setting = new System.Windows.Forms.Button();
            this.cb_SelectContactCompany = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dgv);
            this.groupBox1.Location = new System.Drawing.Point(12, 89);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(485, 353);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Contact fields";
            // 
            // dgv
            // 
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFieldName,
            this.colFieldValue});
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv.Location = new System.Drawing.Point(3, 16);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.Size = new System.Drawing.Size(479, 334);
            this.dgv.TabIndex = 0;
            this.dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // colFieldName
            // 
            this.colFieldName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFieldName.HeaderText = "Field";
            this.colFieldName.Name = "colFieldName";
            this.colFieldName.ReadOnly = true;
            this.colFieldName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colFieldValue
            // 
            this.colFieldValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFieldValue.HeaderText = "Value";
            this.colFieldValue.Name = "colFieldValue";
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCreate.Location = new System.Drawing.Point(172, 459);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(253, 459);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btn_Setting
            // 
            this.btn_Setting.Location = new System.Drawing.Point(390, 60);
            this.btn_Setting.Name = "btn_Setting";
            this.btn_Setting.Size = new System.Drawing.Size(107, 23);
            this.btn_Setting.TabIndex = 5;
            this.btn_Setting.Text = "Select fields";
            this.btn_Setting.UseVisualStyleBackColor = true;
            this.btn_Setting.Click += new System.EventHandler(this.btn_Setting_Click);
            // 
            // cb_SelectContactCompany
            // 
            this.cb_SelectContactCompany.AutoSize = true;
            this.cb_SelectContactCompany.Location = new System.Drawing.Point(12, 65);
            this.cb_SelectContactCompany.Name = "cb_SelectContactCompany";
            this.cb_SelectContactCompany.Size = new System.Drawing.Size(196, 17);
            this.cb_SelectContactCompany.TabIndex = 6;
            this.cb_SelectContactCompany.Text = "Create the contact's company";
            this.cb_SelectContactCompany.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Create a new contact from this e-mail.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(378, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Fill in the values of the contact fields and press Create.";
            // 
            // CreateContactForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 494);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_SelectContactCompany);
            this.Controls.Add(this.btn_Setting);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateContactForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Contact";
            this.Load += new System.EventHandler(this.CreateContactForm_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
