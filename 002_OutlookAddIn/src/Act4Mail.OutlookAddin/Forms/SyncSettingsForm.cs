using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.Office.Interop.Outlook;
using Act4;
using MelriVia.Classes;
using MelriVia.CommonClasses;
using MelriVia.OutlookAddin.Classes;
using Microsoft.Office.Tools.Outlook;
using MelriVia.Log;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// For keeping reference of the current outlook application
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get; set; }

        private int loadingTot;
        private System.Windows.Forms.Timer timer1;
        private CancellationTokenSource cancelLoad;

        private bool LoadComplete { get; set; }

        private CancellationTokenSource cancelGroup;
        private List<string> Groups;

        private MelriVia.Config.ConfigurationItem configItem;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit5;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit6;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButton7;
        private DevExpress.XtraEditors.SimpleButton simpleButton8;
        private DevExpress.XtraEditors.LabelControl labelControl12;

        public SyncSettingsForm() {
            InitializeComponent();
        }

        private void SyncSettingsForm_Load(object sender, EventArgs e) {
            try {
                LoadStrings();

                timer1 = new System.Windows.Forms.Timer();
                timer1.Tick += TimerOnTick;
                timer1.Interval = 1000;
                
                cancelLoad = new CancellationTokenSource();
                this.xtraTabControl2.ShowTabHeader = DefaultBoolean.False;
                marqueeProgressBarControl2.BringToFront();

                LoadCombos();
                LoadConfig();

                Task t = new Task(LoadGroupsOnStartup);
                t.ContinueWith(GroupLoadComplete, TaskScheduler.FromCurrentSynchronizationContext());
                t.Start();
            }
            catch (Exception Ex) {
                MelriVia.Log.Act4Log.WriteToLog(this.Name, Ex.ToString(), log_level: MelriVia.Log.LogLevel.Error);
                XtraMessageBox.Show(Ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            LoadComplete = true;
        }

        private void LoadStrings() {
        }

        private void TimerOnTick(object sender, EventArgs e) {
            try {
                progressPanel1.Description = Lng.Elem(1570) + loadingTot;
            }
            catch (Exception) {
            }
        }

        private void GroupLoadComplete(Task obj) {
            marqueeProgressBarControl1.Visible = false;
            comboBoxEdit1.Visible = true;
            marqueeProgressBarControl2.Visible = false;

            if (Groups != null && Groups.Count > 0) {
                this.comboBoxEdit1.Properties.Items.AddRange(Groups.ToArray());
                comboBoxEdit1.SelectedIndex = 0;
            }

            if (!string.IsNullOrEmpty(configItem.Contacts.SelectedGroup)) {
                comboBoxEdit1.SelectedItem = configItem.Contacts.SelectedGroup;
            }

        }

        private void LoadGroupsOnStartup() {
            Groups = new ApiHelper().GetAllGroupNames();
        }
        
        /// <summary>
        /// lettura config
        /// </summary>
        private void LoadConfig() {
            MelriVia.Config.ConfigManager cnn = new MelriVia.Config.ConfigManager();

            configItem = cnn.GetCurrentConfig() ??  new MelriVia.Config.ConfigurationItem();

            checkEdit1.Checked = configItem.Calendar.Enabled;
            comboBoxEdit2.SelectedIndex = configItem.Calendar.SyncMode;
            comboBoxEdit3.SelectedIndex = configItem.Calendar.SyncInterval;
            comboBoxEdit5.SelectedIndex = configItem.Calendar.PastRange;
            comboBoxEdit4.SelectedIndex = configItem.Calendar.FutureRange;
            checkEdit2.Checked = configItem.Calendar.AutoSync;

            checkEdit4.Checked = configItem.Contacts.Enabled;
            comboBoxEdit7.SelectedIndex = configItem.Contacts.SyncMode;
            comboBoxEdit6.SelectedIndex = configItem.Contacts.SyncInterval;
            checkEdit3.Checked = configItem.Contacts.AutoSync;
        }

        /// <summary>
        /// caricamento combo box
        /// </summary>
        private void LoadCombos() {
            this.comboBoxEdit2.Properties.Items.Add(SyncModeItem1);
            this.comboBoxEdit2.Properties.Items.Add(SyncModeItem2);
            this.comboBoxEdit2.Properties.Items.Add(SyncModeItem3);
            comboBoxEdit2.SelectedIndex = 0;

            this.comboBoxEdit7.Properties.Items.Add(SyncModeItem1);
            this.comboBoxEdit7.Properties.Items.Add(SyncModeItem2);
            this.comboBoxEdit7.Properties.Items.Add(SyncModeItem3);
            comboBoxEdit7.SelectedIndex = 0;

            this.comboBoxEdit3.Properties.Items.Add(IntervalItem1);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem2);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem3);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem4);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem5);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem6);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem7);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem8);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem9);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem10);
            this.comboBoxEdit3.Properties.Items.Add(IntervalItem11);
            comboBoxEdit3.SelectedIndex = 1;

            this.comboBoxEdit6.Properties.Items.Add(IntervalItem1);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem2);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem3);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem4);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem5);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem6);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem7);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem8);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem9);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem10);
            this.comboBoxEdit6.Properties.Items.Add(IntervalItem11);
            comboBoxEdit6.SelectedIndex = 1;

            this.comboBoxEdit5.Properties.Items.Add(RangeItem1);
            this.comboBoxEdit5.Properties.Items.Add(RangeItem2);
            this.comboBoxEdit5.Properties.Items.Add(RangeItem3);
            this.comboBoxEdit5.Properties.Items.Add(RangeItem4);
            this.comboBoxEdit5.Properties.Items.Add(RangeItem5);
            this.comboBoxEdit5.Properties.Items.Add(RangeItem6);
            this.comboBoxEdit5.Properties.Items.Add(RangeItem7);
            comboBoxEdit5.SelectedIndex = 1;

            this.comboBoxEdit4.Properties.Items.Add(RangeItem1);
            this.comboBoxEdit4.Properties.Items.Add(RangeItem2);
            this.comboBoxEdit4.Properties.Items.Add(RangeItem3);
            this.comboBoxEdit4.Properties.Items.Add(RangeItem4);
            this.comboBoxEdit4.Properties.Items.Add(RangeItem5);
            this.comboBoxEdit4.Properties.Items.Add(RangeItem6);
            this.comboBoxEdit4.Properties.Items.Add(RangeItem7);
            comboBoxEdit4.SelectedIndex = 1;
        }
    }
}
