/*
 * Keeps the records a user has picked for an Outlook item and shows them as a text summary in a
 * Windows Forms dialog. The picks live in two parallel sets of four lists: contacts, companies,
 * groups and opportunities. One set holds framework objects and the other holds KAPI entities, and
 * the constructor creates all eight empty before building the controls. ReloadSelectedRecords and
 * ReloadSelectedRecordsKapi each read only their own set and overwrite txtSelectedRecords, so
 * whichever runs last decides what the box shows. The logger, API and KAPI helpers are taken from
 * shared instances rather than created per form.
 */
using MelriVia.Config;
using MelriVia.Log;
using MelriVia.OutlookAddin.Classes;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;
using Companies = AWAI.Framework.Classes.Companies;
using Groups = AWAI.Framework.Classes.Groups;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using Microsoft.Office.Interop.Outlook;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : System.Windows.Forms.Form
    {
        Logger _logger;

        ApiHelper _api = null;
        KapiHelper _kapi = null;

        System.ComponentModel.BackgroundWorker _backgroundWorker;

        List<object> _selectedRecords;
        public List<object> SelectedRecords { get => _selectedRecords; set => _selectedRecords = value; }

        ConfigurationItem _config;
        /// <summary>
        /// Falls back to the form's Tag when no configuration was assigned. Because as binds
        /// tighter than ??, this reads _config ?? (Tag as ConfigurationItem) and yields null if Tag
        /// holds anything other than a ConfigurationItem.
        /// </summary>
        public ConfigurationItem config { get => _config ?? Tag as ConfigurationItem; set => _config = value; }

        bool _importingMail = false;
        public bool IsImportingMail { get => _importingMail; set => _importingMail = value; }

        bool sendAndLink = false;
        public bool IsSendAndLink { get => sendAndLink; set => sendAndLink = value; }

        public List<string> lstRecipients;

        Microsoft.Office.Interop.Outlook.Application outlookApp;

        public int iSelectedHistoryType;

        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get => outlookApp; set => outlookApp = value; }


        public SendToActForm()
        {
            _logger = Logger.GetInstance;

            _api = ApiHelper.Instance;

            _kapi = KapiHelper.Instance;

            // Lists start empty so both reload methods see empty lists and print the placeholder
            // until records are added.
            _selectedContacts = new List<Contact>();
            _selectedCompanies = new List<Companies.Company>();
            _selectedGroups = new List<Groups.Group>();
            _selectedOpportunities = new List<Opportunity>();
            _kapiContacts = new List<MutableEntityExtended>();
            _kapiCompanies = new List<MutableEntityExtended>();
            _kapiGroups = new List<MutableEntityExtended>();
            _kapiOpportunities = new List<MutableEntityExtended>();

            InitializeComponent();
        }

        /// <summary>
        /// Builds one block per non-empty KAPI list: a French heading line, one line per entity,
        /// then a blank line. Contacts print their NAME field and the other three lists print their
        /// LABEL field, each through DbValue. For one contact A and one group G the box shows
        /// Contacts:, A, a blank line, Groupes:, G, a blank line. With every list null or empty the
        /// text stays empty and the box shows --.
        /// </summary>
        private void ReloadSelectedRecordsKapi()
        {
            string sLabel = "";
            if (_kapiContacts != null)
            {
                if (_kapiContacts.Count > 0)
                {
                    sLabel += "Contacts:\r\n";
                    _kapiContacts.ForEach(cmp =>
                    {
                        sLabel += cmp.GetField("NAME").DbValue + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }
            if (_kapiCompanies != null)
            {
                if (_kapiCompanies.Count > 0)
                {
                    sLabel += "Sociétés:\r\n";
                    _kapiCompanies.ForEach(grp =>
                    {
                        sLabel += grp.GetField("LABEL").DbValue + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }
            if (_kapiGroups != null)
            {
                if (_kapiGroups.Count > 0)
                {
                    sLabel += "Groupes:\r\n";
                    _kapiGroups.ForEach(c =>
                    {
                        sLabel += c.GetField("LABEL").DbValue + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }
            if (_kapiOpportunities != null)
            {
                if (_kapiOpportunities.Count > 0)
                {
                    sLabel += "Opportunités:\r\n";
                    _kapiOpportunities.ForEach(o =>
                    {
                        sLabel += o.GetField("LABEL").DbValue + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }

            // A heading is written for any non-empty list, so the text is empty only when no list
            // has items.
            if (!string.IsNullOrEmpty(sLabel))
            {
                this.txtSelectedRecords.Text = sLabel;
            }
            else
            {
                this.txtSelectedRecords.Text = "--";
            }
        }

        /// <summary>
        /// Same block layout as ReloadSelectedRecordsKapi but built from the framework objects.
        /// Contacts print as last name, a space, then first name, and companies print their name.
        /// Groups and opportunities carry a per-line prefix (Groupe: and Opportunité: ) that the
        /// KAPI version does not add, and opportunities use entityInfo.entityCaption.
        /// </summary>
        private void ReloadSelectedRecords()
        {
            string sLabel = "";

            if (_selectedContacts != null)
            {
                if (_selectedContacts.Count > 0)
                {
                    sLabel += "Contacts:\r\n";
                    _selectedContacts.ForEach(c =>
                    {
                        sLabel += (c.l_last_name + " " + c.l_first_name) + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }

            if (_selectedCompanies != null)
            {
                if (_selectedCompanies.Count > 0)
                {
                    sLabel += "Sociétés:\r\n";
                    _selectedCompanies.ForEach(c =>
                    {
                        sLabel += c.l_name + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }

            if (_selectedGroups != null)
            {
                if (_selectedGroups.Count > 0)
                {
                    sLabel += "Groupes:\r\n";
                    _selectedGroups.ForEach(c =>
                    {
                        sLabel += "Groupe: " + c.l_name + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }

            if (_selectedOpportunities != null)
            {
                if (_selectedOpportunities.Count > 0)
                {
                    sLabel += "Opportunités:\r\n";
                    _selectedOpportunities.ForEach(o =>
                    {
                        sLabel += "Opportunité: " + o.entityInfo.entityCaption + "\r\n";
                    });
                    sLabel += "\r\n";
                }
            }

            if (!string.IsNullOrEmpty(sLabel))
            {
                this.txtSelectedRecords.Text = sLabel;
            }
            else
            {
                this.txtSelectedRecords.Text = "--";
            }
        }

        private void ContactImportForm_Shown(object sender, EventArgs e)
        {
            
        }



        /// <summary>
        /// Turns text into a usable file name by replacing every run of characters that
        /// Path.GetInvalidFileNameChars reports with a single underscore. On Windows, a:?b becomes
        /// a_b, because the + in the pattern merges the run into one match. Null or empty input
        /// gets a fresh GUID string instead, so the result is never empty.
        /// </summary>
        private string MakeValidFileName(string name)
        {
            if (string.IsNullOrEmpty(name)) return Guid.NewGuid().ToString();
            // Regex.Escape makes characters such as backslash match literally inside the character
            // class instead of acting as regex syntax.
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidReStr = string.Format(@"[{0}]+", invalidChars);
            string replace = Regex.Replace(name, invalidReStr, "_");
            return replace;
        }

        /// <summary>
        /// KAPI counterparts of the framework lists declared below; only ReloadSelectedRecordsKapi
        /// reads them.
        /// </summary>
        List<MutableEntityExtended> _kapiContacts;

        List<MutableEntityExtended> _kapiCompanies;

        List<MutableEntityExtended> _kapiGroups;

        List<MutableEntityExtended> _kapiOpportunities;

        bool _isLoaded = false;

        /// <summary>
        /// Framework-typed selections, read only by ReloadSelectedRecords.
        /// </summary>
        List<AWAI.Framework.Classes.Contact> _selectedContacts;

        List<AWAI.Framework.Classes.Companies.Company> _selectedCompanies;

        List<AWAI.Framework.Classes.Groups.Group> _selectedGroups;

        List<AWAI.Framework.Classes.Opportunity> _selectedOpportunities;

        IEnumerable<AWAI.Framework.Classes.Field> _fields;

        IEnumerable<KAPI.Classes.Fields.DBField> _kapiFields;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpProgress;
        private System.Windows.Forms.TextBox txtProgress;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpRecords;
        private System.Windows.Forms.Label lblRecords;
        private System.Windows.Forms.Button btnContacts;
        private System.Windows.Forms.Button btnCompanies;
        private System.Windows.Forms.Button btnGroups;
        private System.Windows.Forms.Button btnOpportunities;
        /// <summary>
        /// Multi-line summary box written by both reload methods, holding -- when nothing is
        /// selected.
        /// </summary>
        private System.Windows.Forms.TextBox txtSelectedRecords;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblHistoryType;
        public System.Windows.Forms.ComboBox cboHistoryType;
    }
}
