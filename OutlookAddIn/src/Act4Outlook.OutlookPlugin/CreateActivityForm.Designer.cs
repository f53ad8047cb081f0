using System.Drawing;
using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    partial class CreateActivityForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabControl1 = new TabControl { Location = new Point(12, 12), Size = new Size(460, 470) };
            tabPage1 = new TabPage { Name = "tabPage1", Text = "General" };
            tabPage2 = new TabPage { Name = "tabPage2", Text = "Details" };
            groupBox1 = new GroupBox { Location = new Point(6, 6), Size = new Size(440, 140), Text = "Related records" };
            label1 = new Label { Location = new Point(8, 20), AutoSize = true, Text = "Link to:" };
            btnLinkToContacts = new Button { Name = "btnLinkToContacts", Location = new Point(8, 40), Size = new Size(90, 23), Text = "Contacts" };
            button1 = new Button { Name = "button1", Location = new Point(8, 66), Size = new Size(90, 23), Text = "Companies" };
            button2 = new Button { Name = "button2", Location = new Point(8, 92), Size = new Size(90, 23), Text = "Groups" };
            button3 = new Button { Name = "button3", Location = new Point(104, 92), Size = new Size(90, 23), Text = "Opportunities" };
            btnLinkToMyContact = new Button { Name = "btnLinkToMyContact", Location = new Point(104, 40), Size = new Size(90, 23), Text = "My Record" };
            txtRelatedRecords = new TextBox { Name = "txtRelatedRecords", Location = new Point(200, 20), Size = new Size(232, 110), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            groupBox1.Controls.AddRange(new Control[] { label1, btnLinkToContacts, button1, button2, button3, btnLinkToMyContact, txtRelatedRecords });

            groupBox2 = new GroupBox { Location = new Point(6, 150), Size = new Size(440, 140), Text = "Activity" };
            label4 = new Label { Location = new Point(8, 22), AutoSize = true, Text = "Activity type" };
            cbActivityType = new ComboBox { Name = "cbActivityType", Location = new Point(100, 19), Size = new Size(330, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            label5 = new Label { Location = new Point(8, 49), AutoSize = true, Text = "Regarding" };
            cbRegardingType = new ComboBox { Name = "cbRegardingType", Location = new Point(100, 46), Size = new Size(330, 21) };
            label2 = new Label { Location = new Point(8, 76), AutoSize = true, Text = "Schedule for" };
            cbActivityUsers = new ComboBox { Name = "cbActivityUsers", Location = new Point(100, 73), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            label3 = new Label { Location = new Point(260, 76), AutoSize = true, Text = "Priority" };
            cbPriorityType = new ComboBox { Name = "cbPriorityType", Location = new Point(310, 73), Size = new Size(120, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            label11 = new Label { Location = new Point(8, 103), AutoSize = true, Text = "Location" };
            cbLocation = new TextBox { Name = "cbLocation", Location = new Point(100, 100), Size = new Size(330, 20) };
            groupBox2.Controls.AddRange(new Control[] { label4, cbActivityType, label5, cbRegardingType, label2, cbActivityUsers, label3, cbPriorityType, label11, cbLocation });

            groupBox3 = new GroupBox { Location = new Point(6, 294), Size = new Size(440, 140), Text = "Date and time" };
            label6 = new Label { Location = new Point(8, 22), AutoSize = true, Text = "Start date" };
            dtpStartDate = new DateTimePicker { Name = "dtpStartDate", Location = new Point(80, 19), Size = new Size(110, 20), Format = DateTimePickerFormat.Short };
            label7 = new Label { Location = new Point(210, 22), AutoSize = true, Text = "Start time" };
            dtpStartTime = new DateTimePicker { Name = "dtpStartTime", Location = new Point(280, 19), Size = new Size(110, 20), Format = DateTimePickerFormat.Time, ShowUpDown = true };
            label8 = new Label { Location = new Point(8, 49), AutoSize = true, Text = "End date" };
            dtpEndDate = new DateTimePicker { Name = "dtpEndDate", Location = new Point(80, 46), Size = new Size(110, 20), Format = DateTimePickerFormat.Short };
            label9 = new Label { Location = new Point(210, 49), AutoSize = true, Text = "End time" };
            dtpEndTime = new DateTimePicker { Name = "dtpEndTime", Location = new Point(280, 46), Size = new Size(110, 20), Format = DateTimePickerFormat.Time, ShowUpDown = true };
            chbxIsTimeless = new CheckBox { Name = "chbxIsTimeless", Location = new Point(8, 76), AutoSize = true, Text = "Timeless" };
            chbxIsPrivate = new CheckBox { Name = "chbxIsPrivate", Location = new Point(100, 76), AutoSize = true, Text = "Private" };
            chbxIsAlarmed = new CheckBox { Name = "chbxIsAlarmed", Location = new Point(210, 76), AutoSize = true, Text = "Alarm (minutes)" };
            nudAlarmDuration = new NumericUpDown { Name = "nudAlarmDuration", Location = new Point(330, 74), Size = new Size(60, 20), Maximum = 10080, Value = 15 };
            chbx_scheduleMeeting = new CheckBox { Name = "chbx_scheduleMeeting", Location = new Point(8, 106), AutoSize = true, Text = "Schedule an Outlook meeting" };
            groupBox3.Controls.AddRange(new Control[] { label6, dtpStartDate, label7, dtpStartTime, label8, dtpEndDate, label9, dtpEndTime, chbxIsTimeless, chbxIsPrivate, chbxIsAlarmed, nudAlarmDuration, chbx_scheduleMeeting });

            label10 = new Label { Location = new Point(6, 6), AutoSize = true, Text = "Details" };
            txtDetails = new TextBox { Name = "txtDetails", Location = new Point(6, 24), Size = new Size(440, 410), Multiline = true, ScrollBars = ScrollBars.Vertical };
            tabPage1.Controls.AddRange(new Control[] { groupBox1, groupBox2, groupBox3 });
            tabPage2.Controls.AddRange(new Control[] { label10, txtDetails });
            tabControl1.TabPages.AddRange(new[] { tabPage1, tabPage2 });

            btnCreate = new Button { Name = "btnCreate", Location = new Point(316, 490), Size = new Size(75, 23), Text = "Create" };
            btnCancel = new Button { Name = "btnCancel", Location = new Point(397, 490), Size = new Size(75, 23), Text = "Cancel" };

            btnLinkToContacts.Click += btnLinkToContacts_Click_1;
            button1.Click += button1_Click_1;
            button2.Click += button2_Click_1;
            button3.Click += button3_Click_1;
            btnLinkToMyContact.Click += btnLinkToMyContact_Click;
            dtpStartDate.ValueChanged += dtpStartDate_ValueChanged;
            dtpStartTime.ValueChanged += dtpStartTime_ValueChanged;
            cbActivityType.SelectedIndexChanged += cbActivityType_SelectedIndexChanged;
            chbx_scheduleMeeting.CheckedChanged += chbx_scheduleMeeting_CheckedChanged;
            btnCreate.Click += btnCreate_Click;
            btnCancel.Click += btnCancel_Click;

            ClientSize = new Size(484, 525);
            Controls.AddRange(new Control[] { tabControl1, btnCreate, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "CreateActivityForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Create Activity";
            Load += CreateActivityForm_Load;
        }
    }
}
