/*
 * Gathers contacts for the send-email wizard and shows them in three DevExpress grids, alongside a
 * timestamped activity log. LoadRecords queries either the Awai framework or the KAPI web API,
 * chosen by configuration.ApiType, optionally filtered by the search box text, stores the result
 * in contacts and binds it to the source grid. LoadContactsFromGroup fills selectedContacts, which
 * the selected and confirm grids display. Grid columns are built from three captions, each
 * resolved to a bound field name for the active API. Logger events are marshalled onto the UI
 * thread before reaching the memo, and closing the form clears the shared lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AWAI.Framework;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using AWAI.Framework.Filtering;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.HistoryType;
using DevExpress.Utils;
using Mailmerge4Act.Plugin;
using AWAI.Framework.Classes.Groups;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors;
using Mailmerge4Act.Merge;
using Newtonsoft.Json.Linq;
using DevExpress.XtraEditors.Controls;
using AWAI.Framework.Classes.KAPI;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using LanraTro.Config;
using OptinManager.Shared.Classes;
using OptinManagerWeb.Classes;
using KAPI.Classes.Fields;

namespace OptinManagerWeb.Forms
{
    /// <summary>
    /// Send email wizard form
    /// </summary>
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Logging

        /// <summary>
        /// Handles the LogAdded event of the Logger control.
        /// </summary>
        /// <param name="data">The data.</param>
        private void Logger_LogAdded(string data)
        {
            // BeginInvoke queues the append onto the form's UI thread and returns at once, so the
            // logger can raise this event from any thread without touching memoEdit1 directly.
            BeginInvoke((MethodInvoker)delegate
            {
                AddToLog(data);
            });
        }

        /// <summary>
        /// Delegate to update the local log UI.
        /// </summary>
        /// <param name="data">The data.</param>
        private void AddToLog(string data)
        {
            // The current time goes through MiscFunctions.CurZone before formatting, so each entry
            // is prefixed as "[short date - long time]: " built from that converted value.
            var date = MiscFunctions.CurZone(DateTime.Now);
            var dateAndHour = $"[{date.ToShortDateString()} - {date.ToLongTimeString()}]: ";

            memoEdit1.Text += dateAndHour + data + Environment.NewLine;
            // Text always ends with a newline here, so its length is never zero and the caret
            // lands just before the final newline; ScrollToCaret then keeps the newest entry in
            // view.
            memoEdit1.Select(memoEdit1.Text.Length - 1, 0);
            memoEdit1.ScrollToCaret();
        }

        #endregion

        #region Source
        /// <summary>
        /// Fills selectedContacts with the contacts the Awai framework returns for the group picked
        /// in comboBoxEdit1; it relies on a Group being selected, since its ID and Name are read
        /// directly.
        /// </summary>
        private void LoadContactsFromGroup()
        {
            var group = comboBoxEdit1.SelectedItem as AWAI.Framework.Classes.Groups.Group;

            selectedContacts = awaiFramework.GetContactsForGroup(group.ID);

            logger.DoLog($"Contacts loaded from the group {group.Name}");
        }

        /// <summary>
        /// Load confirm records in the source DataGridView
        /// </summary>
        private void LoadConfirmRecords()
        {
            // Shows the loading label, runs RegenConnectionType and rebinds the confirm grid to
            // selectedContacts; nothing is fetched here, so selectedContacts must already be
            // filled. Exceptions go to an error box, and finally hides the label on every path.
            try
            {
                lblLoadingConfirm.Visible = true;

                RegenConnectionType();

                RefreshConfirmDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                lblLoadingConfirm.Visible = false;
            }
        }

        /// <summary>
        /// Load records in the source DataGridView
        /// </summary>
        private void LoadRecords()
        {
            try
            {
                lblLoadingRecords.Visible = true;
                RegenConnectionType();
                // Surrounding spaces are trimmed, so a box holding only spaces counts as empty and
                // takes the unfiltered branch.
                string filter = textEdit1.Text.Trim();

                logger.DoLog("[START] Obteniendo contactos");

                if (!string.IsNullOrEmpty(filter))
                {
                    //Filtered
                    if (configuration.ApiType == ApiType.Awai)
                    {
                        // The three criteria are OR-joined Contains tests with SQL-style %
                        // wildcards on full name, department and title; for filter "ana" each
                        // Value is "%ana%", so a contact matches when any of those fields contains
                        // "ana".
                        var filterCriteria = new List<FilterCriteria>();
                        filterCriteria.Add(new FilterCriteria()
                        {
                            Field = "FullName",
                            Operator = Operator.Contains,
                            Value = $"%{filter}%",
                            AndOr = AndOr.Or
                        });
                        filterCriteria.Add(new FilterCriteria()
                        {
                            Field = "Department",
                            Operator = Operator.Contains,
                            Value = $"%{filter}%",
                            AndOr = AndOr.Or
                        });
                        filterCriteria.Add(new FilterCriteria()
                        {
                            Field = "Title",
                            Operator = Operator.Contains,
                            Value = $"%{filter}%",
                            AndOr = AndOr.Or
                        });

                        contacts = awaiFramework.GetContacts(filterCriteria, currentRecordIndex);
                    }
                    else
                    {
                        // The filter is URL-escaped and wrapped in encoded quotes, so "ana smith"
                        // becomes q=%22ana%20smith%22, sent as one quoted search term against the
                        // infostore numbered by currentRecordIndex.
                        kapiFramework.SetUrl($"infostores/{currentRecordIndex}/records?q=%22{Uri.EscapeDataString(filter)}%22");

                        // Headers are replaced with a new dictionary on each request rather than
                        // merged; InfoStore carries currentRecordIndex and Accept the framework's
                        // content type.
                        kapiFramework.RequestHeadersToSend = new Dictionary<string, string>()
                        {
                            { "Accept", kapiFramework.ApiRequestContentType.ToString() },
                            { "InfoStore", currentRecordIndex.ToString() }
                        };

                        contacts = ParseKapiContactList(kapiFramework.GetContacts());
                    }
                }
                else
                {
                    //No filtered
                    if (configuration.ApiType == ApiType.Awai)
                    {
                        contacts = awaiFramework.GetContacts(currentRecordIndex);
                    }
                    else
                    {
                        // Without a filter the request uses the fixed path infostores/1 with query
                        // ^*; the headers are set the same way as in the filtered branch.
                        kapiFramework.SetUrl("infostores/1/records?q=^*");
                        kapiFramework.RequestHeadersToSend = new Dictionary<string, string>()
                        {
                            { "Accept", kapiFramework.ApiRequestContentType.ToString() },
                            { "InfoStore", currentRecordIndex.ToString() }
                        };
                        contacts = ParseKapiContactList(kapiFramework.GetContacts());
                    }

                }

                // Both API branches leave their result in contacts, which this rebinds to the
                // source grid.
                RefreshSourceDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                lblLoadingRecords.Visible = false;
            }
        }

        /// <summary>
        /// Parse the contact list obtained from KAPI to be shown in the source DataGridView
        /// </summary>
        private List<Contact> ParseKapiContactList(List<MutableEntityExtended> list)
        {
            // Maps each KAPI entity to a Contact carrying only ID, full name, company and email. A
            // null list yields an empty list, and a field with no value yields a null property
            // through ?. instead of an exception.
            List<Contact> contacts = new List<Contact>();

            if (list != null)
            {
                foreach (MutableEntityExtended me in list)
                {
                    Contact awaiContact = new Contact()
                    {
                        ID = me.ID,
                        FullName = me.GetFieldValue(KapiFields.FullName)?.ToString(),
                        Company = me.GetFieldValue(KapiFields.Company)?.ToString(),
                        EmailAddress = me.GetFieldValue(KapiFields.Email)?.ToString()
                    };

                    contacts.Add(awaiContact);
                }
            }

            return contacts;
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Refresh source dgv
        /// </summary>
        private void RefreshSourceDgv()
        {
            gridView2.OptionsBehavior.Editable = false;
            // Clearing DataSource first makes the grid rebind even when the same list instance is
            // assigned again after being changed in place; editing is switched off so the grid
            // stays read-only.
            gridControl2.DataSource = null;
            gridControl2.DataSource = contacts;
        }

        /// <summary>
        /// Refresh selected dgv
        /// </summary>
        private void RefreshSslectedDgv()
        {
            gridView1.OptionsBehavior.Editable = false;
            // Same rebinding pattern as the source grid, applied to selectedContacts.
            gridControl1.DataSource = null;
            gridControl1.DataSource = selectedContacts;
        }

        /// <summary>
        /// Refresh confirm dgv
        /// </summary>
        private void RefreshConfirmDgv()
        {
            gridView3.OptionsBehavior.Editable = false;
            gridControl3.DataSource = null;
            // The confirm grid shows the same selectedContacts list as the selected grid.
            gridControl3.DataSource = selectedContacts;

            // The label shows the bare count when the list exists, for example "12", and the text
            // "0 records" only when the list is null.
            if (selectedContacts != null)
            {
                lblRecordCount.Text = selectedContacts.Count.ToString();
            }
            else
            {
                lblRecordCount.Text = "0 records";
            }
        }
        #endregion

        #region Grid columns
        /// <summary>
        /// Load grid columns
        /// </summary>
        /// <param name="grid">GridView to load columns</param>
        private void LoadGridColumns(GridView grid)
        {
            // Clearing first makes the call repeatable: each call leaves exactly three columns,
            // full name, company and email, in that order.
            grid.Columns.Clear();

            //By default include fullname
            AddColumnToGrid(Lang.SendEmailWizard.FullName, grid);
            AddColumnToGrid(Lang.SendEmailWizard.Company, grid);
            AddColumnToGrid(Lang.SendEmailWizard.Email, grid);
        }

        /// <summary>
        /// Add a column to a grid
        /// </summary>
        /// <param name="name">Name of the field to include</param>
        /// <param name="grid">GridView where include the column</param>
        private void AddColumnToGrid(string name, GridView grid)
        {
            AWAI.Framework.Classes.Field field = null;

            GridColumn column = new GridColumn();

            if (configuration.ApiType == ApiType.Awai)
            {
                // Under Awai the caption is matched against SqlColumnName of the loaded fields,
                // and the match's Name becomes the bound property; no match leaves field null.
                field = fields.FirstOrDefault(f => f.SqlColumnName == name);
            }
            else
            {
                var sName = name;

                // Under KAPI the three known captions are translated to their KapiFields names;
                // any other caption is searched as given.
                if (name == Lang.SendEmailWizard.FullName)
                {
                    sName = KapiFields.FullName;
                }
                else if (name == Lang.SendEmailWizard.Company)
                {
                    sName = KapiFields.Company;
                }
                else if (name == Lang.SendEmailWizard.Email)
                {
                    sName = KapiFields.Email;
                }

                // This branch reads sName from the match directly, so a DBField with that sName
                // must be present in dbFields for the column to be built.
                DBField field2 = dbFields.FirstOrDefault(f => f.sName == sName);
                field = new AWAI.Framework.Classes.Field
                {
                    SqlColumnName = name,
                    Name = field2.sName
                };
            }

            // Caption and Name both use the display text, so each column's name equals its
            // caption.
            column.Caption = name;
            column.Name = name;

            // A null field or field name leaves FieldName empty, so the column still appears with
            // its caption but is bound to no property.
            if (field?.Name != null)
            {
                column.FieldName = field.Name;
            }
            else
            {
                column.FieldName = "";
            }

            column.Visible = true;

            grid.Columns.Add(column);
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles the FormClosing event of the form control. Clean up all the mess.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void SendEmailWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Drops the lists shared by the loading, refresh and column code; any exception is
                // only logged, so it does not interrupt closing.
                contacts = null;
                selectedContacts = null;

                fields = null;
            }
            catch (Exception ex)
            {
                logger.DoLog(ex.Message, LogLevel.Error);
            }
        }

        /// <summary>
        /// Handle button to search
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Reloads the source grid using whatever filter text is currently in the box.
            LoadRecords();
        }

        /// <summary>
        /// Catch enter to search
        /// </summary>
        private void tbFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the character KeyPress reports for Enter, so pressing Enter in the filter
            // box runs the same search as the button.
            if (e.KeyChar == '\r')
            {
                LoadRecords();
            }
        }
        #endregion
    }
}
