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
            var date = MiscFunctions.CurZone(DateTime.Now);
            var dateAndHour = $"[{date.ToShortDateString()} - {date.ToLongTimeString()}]: ";

            DJfbzMZFl9.Text += dateAndHour + data + Environment.NewLine;
            DJfbzMZFl9.Select(DJfbzMZFl9.Text.Length - 1, 0);
            DJfbzMZFl9.ScrollToCaret();
        }

        #endregion

        #region Source
        private void LoadContactsFromGroup()
        {
            var group = HuabXwQLYI.SelectedItem as AWAI.Framework.Classes.Groups.Group;

            U6Af60H5xf = ORafTjoPyG.GetContactsForGroup(group.ID);

            A1Zfy0kDPX.DoLog($"Contacts loaded from the group {group.Name}");
        }

        /// <summary>
        /// Load confirm records in the source DataGridView
        /// </summary>
        private void LoadConfirmRecords()
        {
            try
            {
                jSXb4TPyyW.Visible = true;

                RegenConnectionType();

                RefreshConfirmDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                jSXb4TPyyW.Visible = false;
            }
        }

        /// <summary>
        /// Load records in the source DataGridView
        /// </summary>
        private void LoadRecords()
        {
            try
            {
                YPub6N007U.Visible = true;
                RegenConnectionType();
                string filter = eURbInlc5h.Text.Trim();

                A1Zfy0kDPX.DoLog("[START] Obteniendo contactos");

                if (!string.IsNullOrEmpty(filter))
                {
                    //Filtered
                    if (eWpfUK4VAd.ApiType == ApiType.Awai)
                    {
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

                        k2SfKk7BgZ = ORafTjoPyG.GetContacts(filterCriteria, AdefoeXhD7);
                    }
                    else
                    {
                        Lr9f8WwSvr.SetUrl($"infostores/{AdefoeXhD7}/records?q=%22{Uri.EscapeDataString(filter)}%22");

                        Lr9f8WwSvr.RequestHeadersToSend = new Dictionary<string, string>()
                        {
                            { "Accept", Lr9f8WwSvr.ApiRequestContentType.ToString() },
                            { "InfoStore", AdefoeXhD7.ToString() }
                        };

                        k2SfKk7BgZ = ParseKapiContactList(Lr9f8WwSvr.GetContacts());
                    }
                }
                else
                {
                    //No filtered
                    if (eWpfUK4VAd.ApiType == ApiType.Awai)
                    {
                        k2SfKk7BgZ = ORafTjoPyG.GetContacts(AdefoeXhD7);
                    }
                    else
                    {
                        Lr9f8WwSvr.SetUrl("infostores/1/records?q=^*");
                        Lr9f8WwSvr.RequestHeadersToSend = new Dictionary<string, string>()
                        {
                            { "Accept", Lr9f8WwSvr.ApiRequestContentType.ToString() },
                            { "InfoStore", AdefoeXhD7.ToString() }
                        };
                        k2SfKk7BgZ = ParseKapiContactList(Lr9f8WwSvr.GetContacts());
                    }

                }

                RefreshSourceDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                YPub6N007U.Visible = false;
            }
        }

        /// <summary>
        /// Parse the contact list obtained from KAPI to be shown in the source DataGridView
        /// </summary>
        private List<Contact> ParseKapiContactList(List<MutableEntityExtended> list)
        {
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
            mxrbFscjBl.OptionsBehavior.Editable = false;
            zF7b0IRmgG.DataSource = null;
            zF7b0IRmgG.DataSource = k2SfKk7BgZ;
        }

        /// <summary>
        /// Refresh selected dgv
        /// </summary>
        private void RefreshSslectedDgv()
        {
            ep1b5yu5fV.OptionsBehavior.Editable = false;
            OEqbMZrfbE.DataSource = null;
            OEqbMZrfbE.DataSource = U6Af60H5xf;
        }

        /// <summary>
        /// Refresh confirm dgv
        /// </summary>
        private void RefreshConfirmDgv()
        {
            dcVbo7sZae.OptionsBehavior.Editable = false;
            lLCby5Ka8j.DataSource = null;
            lLCby5Ka8j.DataSource = U6Af60H5xf;

            if (U6Af60H5xf != null)
            {
                OyTbGKNyxw.Text = U6Af60H5xf.Count.ToString();
            }
            else
            {
                OyTbGKNyxw.Text = "0 records";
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

            if (eWpfUK4VAd.ApiType == ApiType.Awai)
            {
                field = xmNfqlw92D.FirstOrDefault(f => f.SqlColumnName == name);
            }
            else
            {
                var sName = name;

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

                DBField field2 = JbTfJOLoiQ.FirstOrDefault(f => f.sName == sName);
                field = new AWAI.Framework.Classes.Field
                {
                    SqlColumnName = name,
                    Name = field2.sName
                };
            }

            column.Caption = name;
            column.Name = name;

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
                k2SfKk7BgZ = null;
                U6Af60H5xf = null;

                xmNfqlw92D = null;
            }
            catch (Exception ex)
            {
                A1Zfy0kDPX.DoLog(ex.Message, LogLevel.Error);
            }
        }

        /// <summary>
        /// Handle button to search
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            LoadRecords();
        }

        /// <summary>
        /// Catch enter to search
        /// </summary>
        private void tbFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                LoadRecords();
            }
        }
        #endregion
    }
}
