/*
 * Static helpers on the settings form that each do one thing: cast an object argument to a
 * concrete type, then read a property, set it or call a single method. They fall into groups:
 * localized prompt and error strings, setters and connection tests on an EmailEngine for SMTP and
 * IMAP, reads of OAuth token fields, folder dialog and tab switching, and ribbon and control setup
 * for the form layout. No helper keeps state, so the order of calls is up to the caller. A wrong
 * argument type throws InvalidCastException, and a null target throws NullReferenceException once
 * its member is used.
 */
namespace Mailmerge4Act.Plugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// A null argument casts to a null string, which IsNullOrEmpty treats as empty, so this
        /// returns true for null as well as for "".
        /// </summary>
        internal static bool StringIsNullOrEmpty(object c) {
            return string.IsNullOrEmpty((string)c);
        }
        /// <summary>
        /// Each Get…Message helper returns a string from the LanraTro.Lang.Strings resource class
        /// typed as object, so callers must cast it back to string.
        /// </summary>
        internal static object GetHistoryTypeRequiredMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_PreReqPassed_Please_select_or_create_a_valid_history_type_before_saving_;
        }
        /// <summary>
        /// Switches the standard WinForms TabControl, while SetSelectedTabPage further down does
        /// the same for the DevExpress XtraTabControl.
        /// </summary>
        internal static void SetSelectedTab(object c, object e) {
            ((System.Windows.Forms.TabControl)c).SelectedTab = (System.Windows.Forms.TabPage)e;
        }
        internal static object GetPermissionFieldRequiredMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_PreReqPassed_Please_select_or_create_a_valid_permission_field_before_saving_;
        }
        internal static object GetContactExclusionRequiredMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_PreReqPassed_Please_enter_a_value_in_the_Contact_Exclusion_section_which_will_be_used_to_exlude_Contacts_in_your_email_merges_;
        }
        /// <summary>
        /// The IMAP setters only change values on the engine; EngineReloadImapSettings and the IMAP
        /// tests come after them, so a test sees the new host, port, flags and credentials only if
        /// the setters run first.
        /// </summary>
        internal static void SetImapHost(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).IMAPHost = (string)e;
        }
        /// <summary>
        /// The explicit cast truncates toward zero, so 993.7m gives 993 and -2.9m gives -2. A value
        /// outside the int range throws OverflowException whether or not the code is in a checked
        /// context.
        /// </summary>
        internal static int DecimalToInt(decimal c) {
            return (int)c;
        }
        internal static void SetImapPort(object c, int e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).IMAPPort = e;
        }
        internal static void SetUseSslImap(object c, bool e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).UseSSLIMAP = e;
        }
        internal static void SetUseTlsImap(object c, bool e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).UseTLSIMAP = e;
        }
        internal static void SetImapUsername(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).IMAPUsername = (string)e;
        }
        internal static void SetImapPassword(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).IMAPPassword = (string)e;
        }
        internal static void EngineReloadImapSettings(object c) {
            ((Mailmerge4Act.Merge.EmailEngine)c).ReloadIMAPSettings();
        }
        /// <summary>
        /// Returns the engine's own pass or fail result. On false, GetEngineLastError can be read
        /// for the reason, which is typed only as object here.
        /// </summary>
        internal static bool EngineTestImapConnection(object c) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).TestImapConnection();
        }
        internal static object GetImapConnectionFailedMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_btnTestImap_Click_Unable_to_connect_to_IMAP_server__Please_check_the_server_address__port__and_encryption_settings_;
        }
        internal static object GetEngineLastError(object c) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).LastError;
        }
        /// <summary>
        /// Forwards the message and level to Logger.Log. The message must be a string or null, or
        /// the cast throws.
        /// </summary>
        internal static void WriteLog(object c, object e, LogLevel o) {
            ((Logger)c).Log((string)e, o);
        }
        /// <summary>
        /// This credential check is kept separate from the connection test above, so a caller can
        /// tell a server or port problem apart from a bad username or password by calling the two
        /// in turn.
        /// </summary>
        internal static bool EngineTestImapUserCredential(object c) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).TestImapUserCredential();
        }
        internal static object GetImapLoginFailedMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_btnTestImap_Click_Unable_to_log_in_to_IMAP_server__Please_check_your_username_and_password_;
        }
        internal static object GetTestSuccessfulMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_btnTestSMTPSettings_Click_Test_successful_;
        }
        /// <summary>
        /// Reads only Exception.Message, not the inner exceptions or the stack trace.
        /// </summary>
        internal static object GetExceptionMessage(object c) {
            return ((System.Exception)c).Message;
        }
        internal static void SetEmailAddress(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).EmailAddress = (string)e;
        }
        internal static void SetSmtpHost(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).SMTPHost = (string)e;
        }
        /// <summary>
        /// The SMTP setters mirror the IMAP ones, and EngineReloadSmtpSettings must run after them
        /// before the SMTP tests for the new values to count.
        /// </summary>
        internal static void SetSmtpPort(object c, int e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).SMTPPort = e;
        }
        internal static void SetUseSsl(object c, bool e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).UseSSL = e;
        }
        internal static void SetUseTls(object c, bool e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).UseTLS = e;
        }
        internal static void SetSmtpUsername(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).SMTPUsername = (string)e;
        }
        internal static void SetSmtpPassword(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).SMTPPassword = (string)e;
        }
        internal static void EngineReloadSmtpSettings(object c) {
            ((Mailmerge4Act.Merge.EmailEngine)c).ReloadSMTPSettings();
        }
        internal static bool EngineTestSmtpConnection(object c) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).TestSMTPConnection();
        }
        internal static object GetSmtpConnectionFailedMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_btnTestSMTPSettings_Click_Unable_to_connect_to_SMTP_server__Please_check_the_server_address__port__and_encryption_settings_;
        }
        internal static bool EngineTestSmtpCredential(object c) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).TestSMTPCredential();
        }
        internal static object GetSmtpLoginFailedMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_btnTestSMTPSettings_Click_Unable_to_log_in_to_SMTP_server__Please_check_your_username_and_password_;
        }
        internal static object GetAccountIdValidMessage() {
            return  LanraTro.Lang.Strings.SettingsForm_lnkValidate_LinkClicked_The_Account_ID_appears_to_be_valid_;
        }
        /// <summary>
        /// string.Concat treats a null argument as empty, so ("abc", null) gives "abc". Either
        /// argument must be a string or null.
        /// </summary>
        internal static object ConcatStrings(object c, object e) {
            return string.Concat((string)c, (string)e);
        }
        /// <summary>
        /// Process.Start with a single string may open a document or URL through the shell's file
        /// association, not only start an executable. It can return null when no new process is
        /// created, so the result may be null.
        /// </summary>
        internal static object StartProcess(object c) {
            return System.Diagnostics.Process.Start((string)c);
        }
        internal static object GetSavePresetQuestion() {
            return  LanraTro.Lang.Strings.SettingsForm_btnSaveSMTPSettings_Click_Do_you_wish_to_save_your_current_SMTP_and_IMAP_settings_as_a_preset_;
        }
        /// <summary>
        /// ToLower uses the current culture's casing rules, so results can differ between locales.
        /// A null argument throws.
        /// </summary>
        internal static object ToLowerString(object c) {
            return ((string)c).ToLower();
        }
        /// <summary>
        /// Used together with RemovePresetAt: valid indexes run from 0 to Count - 1. For example,
        /// with 3 presets the indexes are 0 to 2.
        /// </summary>
        internal static int GetPresetCount(object c) {
            return ((System.Collections.Generic.List<Mailmerge4Act.Plugin.Classes.EmailSettings>)c).Count;
        }
        /// <summary>
        /// RemoveAt shifts every later preset down by one, so removing index 0 from [A, B, C]
        /// leaves [B, C]. An index that is negative or not less than Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static void RemovePresetAt(object c, int e) {
            ((System.Collections.Generic.List<Mailmerge4Act.Plugin.Classes.EmailSettings>)c).RemoveAt(e);
        }
        internal static object GetClearSmtpFieldsQuestion() {
            return  LanraTro.Lang.Strings.SettingsForm_btnAddNewPreset_Click_Do_you_wish_to_clear_your_current_SMTP_settings_fields_in_order_to_enter_new_server_information_;
        }
        /// <summary>
        /// The folder dialog helpers are meant to be called in this order: set SelectedPath to
        /// preselect a folder, show the dialog, then read SelectedPath back only if the result is
        /// DialogResult.OK.
        /// </summary>
        internal static void SetFolderBrowserPath(object c, object e) {
            ((System.Windows.Forms.FolderBrowserDialog)c).SelectedPath = (string)e;
        }
        /// <summary>
        /// ShowDialog is modal and blocks until the user closes the dialog. Accepting CommonDialog
        /// lets this one helper show any standard dialog, not only the folder browser.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowCommonDialog(object c) {
            return ((System.Windows.Forms.CommonDialog)c).ShowDialog();
        }
        internal static object GetFolderBrowserPath(object c) {
            return ((System.Windows.Forms.FolderBrowserDialog)c).SelectedPath;
        }
        internal static void SetSelectedTabPage(object c, object e) {
            ((DevExpress.XtraTab.XtraTabControl)c).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)e;
        }
        internal static void BringControlToFront(object c) {
            ((System.Windows.Forms.Control)c).BringToFront();
        }
        internal static void SetControlVisible(object c, bool e) {
            ((System.Windows.Forms.Control)c).Visible = e;
        }
        internal static object GetTokensAccessToken(object c) {
            return ((Mailmerge4Act.Merge.OAuthTokens)c).AccessToken;
        }
        /// <summary>
        /// Hands the whole token object to OAuthManager.SaveConfig and passes on its boolean
        /// result.
        /// </summary>
        internal static bool SaveOAuthConfig(object c, object e) {
            return ((Mailmerge4Act.Merge.OAuthManager)c).SaveConfig((Mailmerge4Act.Merge.OAuthTokens)e);
        }
        internal static void SetEmailFrom(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).EmailFrom = (string)e;
        }
        internal static void SetEmailType(object c, global::Mailmerge4Act.Merge.EmailType e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).EmailType = e;
        }
        internal static void SetOAuthAccessToken(object c, object e) {
            ((Mailmerge4Act.Merge.EmailEngine)c).OAuthAccessToken = (string)e;
        }
        /// <summary>
        /// Reads the same AccessToken property as GetTokensAccessToken.
        /// </summary>
        internal static object ReadTokensAccessToken(object c) {
            return ((Mailmerge4Act.Merge.OAuthTokens)c).AccessToken;
        }
        internal static bool StringIsNullOrWhiteSpace(object c) {
            return string.IsNullOrWhiteSpace((string)c);
        }
        /// <summary>
        /// DateTimeOffset.Now carries the local offset; comparisons between DateTimeOffset values
        /// use the UTC instant, so the offset does not change the result.
        /// </summary>
        internal static System.DateTimeOffset GetNow() {
            return System.DateTimeOffset.Now;
        }
        internal static System.DateTimeOffset GetTokensExpiryTime(object c) {
            return ((Mailmerge4Act.Merge.OAuthTokens)c).ExpiryTime;
        }
        /// <summary>
        /// Strict greater-than on UTC instants: 10:00+02:00 against 09:00+00:00 compares 08:00 UTC
        /// with 09:00 UTC and gives false. Equal instants also give false, so IsLaterThan(GetNow(),
        /// expiry) becomes true only after the expiry moment has passed.
        /// </summary>
        internal static bool IsLaterThan(System.DateTimeOffset c, System.DateTimeOffset e) {
            return c > e;
        }
        internal static object GetTokensRefreshToken(object c) {
            return ((Mailmerge4Act.Merge.OAuthTokens)c).RefreshToken;
        }
        /// <summary>
        /// Passes the email type and the string argument to RefreshAndSaveTokens and returns its
        /// result as object.
        /// </summary>
        internal static object EngineRefreshAndSaveTokens(object c, global::Mailmerge4Act.Merge.EmailType e, object o) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).RefreshAndSaveTokens(e, (string)o);
        }
        internal static bool EngineSendTestEmail(object c) {
            return ((Mailmerge4Act.Merge.EmailEngine)c).SendTestEmail();
        }
        internal static void EngineCancelOAuth(object c) {
            ((Mailmerge4Act.Merge.EmailEngine)c).CancelOAuth();
        }
        /// <summary>
        /// Dispose(bool) is protected on the form, so this helper works only because it sits inside
        /// SettingsForm itself. Passing true also releases managed resources.
        /// </summary>
        internal static void DisposeForm(object c, bool e) {
            ((SettingsForm)c).Dispose(e);
        }
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle c) {
            return System.Type.GetTypeFromHandle(c);
        }
        /// <summary>
        /// BeginInit defers a component's initialization until EndInit is called on it, so that
        /// property changes made in between are applied together.
        /// </summary>
        internal static void BeginInitComponent(object c) {
            ((System.ComponentModel.ISupportInitialize)c).BeginInit();
        }
        /// <summary>
        /// SuspendLayout stops layout passes until ResumeLayout is called, so the control is not
        /// laid out again after every size or location change during setup.
        /// </summary>
        internal static void SuspendControlLayout(object c) {
            ((System.Windows.Forms.Control)c).SuspendLayout();
        }
        /// <summary>
        /// The three Get…Properties helpers return each editor's repository item, where its
        /// behavior settings live, typed as object.
        /// </summary>
        internal static object GetTextEditProperties(object c) {
            return ((DevExpress.XtraEditors.TextEdit)c).Properties;
        }
        internal static object GetCheckEditProperties(object c) {
            return ((DevExpress.XtraEditors.CheckEdit)c).Properties;
        }
        internal static object GetSpinEditProperties(object c) {
            return ((DevExpress.XtraEditors.SpinEdit)c).Properties;
        }
        internal static void SuspendFormLayout(object c) {
            ((DevExpress.XtraEditors.XtraForm)c).SuspendLayout();
        }
        internal static void SetRibbonPageName(object c, object e) {
            ((DevExpress.XtraBars.Ribbon.RibbonPage)c).Name = (string)e;
        }
        internal static void SetRibbonPageText(object c, object e) {
            ((DevExpress.XtraBars.Ribbon.RibbonPage)c).Text = (string)e;
        }
        internal static object GetExpandCollapseItem(object c) {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ExpandCollapseItem;
        }
        /// <summary>
        /// Sets the ribbon item's numeric Id. Ids are set one by one, while SetMaxItemId sets the
        /// ribbon's MaxItemId property.
        /// </summary>
        internal static void SetBarItemId(object c, int e) {
            ((DevExpress.XtraBars.BarItem)c).Id = e;
        }
        internal static object GetRibbonItems(object c) {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)c).Items;
        }
        internal static object GetSearchEditItem(object c) {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)c).SearchEditItem;
        }
        /// <summary>
        /// AddRange needs a BarItem[] array; any other array type throws on the cast.
        /// </summary>
        internal static void AddBarItems(object c, object e) {
            ((DevExpress.XtraBars.BarItems)c).AddRange((DevExpress.XtraBars.BarItem[])e);
        }
        internal static void SetControlLocation(object c, System.Drawing.Point e) {
            ((System.Windows.Forms.Control)c).Location = e;
        }
        internal static void SetMaxItemId(object c, int e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).MaxItemId = e;
        }
        internal static void SetControlName(object c, object e) {
            ((System.Windows.Forms.Control)c).Name = (string)e;
        }
        internal static object GetOptionsPageCategories(object c) {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)c).OptionsPageCategories;
        }
        /// <summary>
        /// Expects the object returned by GetOptionsPageCategories, which is cast to
        /// RibbonPageCategoryOptions.
        /// </summary>
        internal static void SetShowCategoryCaptions(object c, bool e) {
            ((DevExpress.XtraBars.Ribbon.RibbonPageCategoryOptions)c).ShowCaptions = e;
        }
        internal static void SetRibbonStyle(object c, DevExpress.XtraBars.Ribbon.RibbonControlStyle e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).RibbonStyle = e;
        }
        internal static void SetShowApplicationButton(object c, DevExpress.Utils.DefaultBoolean e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ShowApplicationButton = e;
        }
        internal static void SetShowDisplayOptionsMenuButton(object c, DevExpress.Utils.DefaultBoolean e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ShowDisplayOptionsMenuButton = e;
        }
        internal static void SetShowExpandCollapseButton(object c, DevExpress.Utils.DefaultBoolean e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ShowExpandCollapseButton = e;
        }
        internal static void SetShowPageHeadersMode(object c, DevExpress.XtraBars.Ribbon.ShowPageHeadersMode e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ShowPageHeadersMode = e;
        }
        internal static void SetShowQatLocationSelector(object c, bool e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ShowQatLocationSelector = e;
        }
        internal static void SetShowToolbarCustomizeItem(object c, bool e) {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)c).ShowToolbarCustomizeItem = e;
        }
        internal static void SetControlSize(object c, System.Drawing.Size e) {
            ((System.Windows.Forms.Control)c).Size = e;
        }
        internal static object GetRibbonToolbar(object c) {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)c).Toolbar;
        }
        /// <summary>
        /// Expects the quick access toolbar returned by GetRibbonToolbar, not the ribbon itself.
        /// </summary>
        internal static void SetToolbarShowCustomizeItem(object c, bool e) {
            ((DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar)c).ShowCustomizeItem = e;
        }
        internal static object GetControls(object c) {
            return ((System.Windows.Forms.Control)c).Controls;
        }
        /// <summary>
        /// Pairs with GetControls: the first argument is the ControlCollection from GetControls,
        /// and the child control is added to that parent.
        /// </summary>
        internal static void AddControl(object c, object e) {
            ((System.Windows.Forms.Control.ControlCollection)c).Add((System.Windows.Forms.Control)e);
        }
        internal static void SetTabIndex(object c, int e) {
            ((System.Windows.Forms.Control)c).TabIndex = e;
        }
        /// <summary>
        /// Each call adds one more subscription, so calling it twice with the same handler makes
        /// the handler run twice per click. Adding a null handler has no effect.
        /// </summary>
        internal static void AddClickHandler(object c, object e) {
            ((System.Windows.Forms.Control)c).Click += (System.EventHandler)e;
        }
        internal static void SetMenuManager(object c, object e) {
            ((DevExpress.XtraEditors.BaseEdit)c).MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)e;
        }
        internal static void SetLabelAutoSizeMode(object c, DevExpress.XtraEditors.LabelAutoSizeMode e) {
            ((DevExpress.XtraEditors.LabelControl)c).AutoSizeMode = e;
        }
        /// <summary>
        /// ResourceManager.GetString returns null when the name is not found, so a missing key
        /// gives null.
        /// </summary>
        internal static object GetResourceString(object c, object e) {
            return ((System.Resources.ResourceManager)c).GetString((string)e);
        }
        internal static object GetEditorButtons(object c) {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)c).Buttons;
        }
        /// <summary>
        /// Expects the Buttons collection returned by GetEditorButtons, and the buttons are added
        /// in array order.
        /// </summary>
        internal static void AddEditorButtons(object c, object e) {
            ((DevExpress.XtraEditors.Controls.EditorButtonCollection)c).AddRange((DevExpress.XtraEditors.Controls.EditorButton[])e);
        }
        /// <summary>
        /// With Sorted set to true, the combo box shows its items in sorted order instead of the
        /// order they were added.
        /// </summary>
        internal static void SetComboBoxSorted(object c, bool e) {
            ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)c).Sorted = e;
        }
    }
}
