/*
 * Static forwarding helpers for the sync settings form: each takes its target as a plain object,
 * casts it to one concrete WinForms, DevExpress or add-in type, and performs a single property
 * read or write, method call or event subscription. Reference arguments are untyped, so types are
 * checked only at run time: a wrong type throws InvalidCastException, and a null target passes the
 * cast but throws NullReferenceException when the member is used. Value arguments such as
 * DateTime, bool, int, Point, Size and Color are passed typed, so they need no unboxing. The
 * helpers keep no state; where order matters, it is the order the underlying APIs require, such as
 * BeginInit before EndInit and SuspendLayout before ResumeLayout.
 */
using Act4Outlook.Shared;
using MelriVia.Config;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using LanraTro.Lang;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Act4Outlook.OutlookAddin.Forms
{
    /// <summary>
    /// Sync Settings Class
    /// </summary>
    public partial class SyncSettingsForm : XtraForm
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this helper into its caller, so each call stays a
        /// separate frame. The map is cast to ContactFieldMap, so any other type throws, while a
        /// null map is stored as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetContactFieldMap(object a, object b) {
            ((SyncNowForm)a).ContactFieldMap = (ContactFieldMap)b;
        }
        /// <summary>
        /// Returns the value boxed as object, so the caller must cast it again before using it as a
        /// string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetOverwriteAction(object a) {
            return ((ConfigurationItem)a).OverwriteAction;
        }
        /// <summary>
        /// A null value passes the string cast and is stored as null, while a non-string value
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetOverwriteAction(object a, object b) {
            ((SyncNowForm)a).OverwriteAction = (string)b;
        }
        /// <summary>
        /// Same pattern as the other setters: the target must be a SyncNowForm and the value must
        /// be a string or null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGroupName(object a, object b) {
            ((SyncNowForm)a).GroupName = (string)b;
        }
        /// <summary>
        /// ShowDialog blocks until the form closes and returns the button result. A form closed
        /// after being shown this way is hidden rather than disposed, so it still needs
        /// DisposeObject afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object a) {
            return ((System.Windows.Forms.Form)a).ShowDialog();
        }
        /// <summary>
        /// Goes through IDisposable, so this works for any disposable target, not just forms.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object a) {
            ((System.IDisposable)a).Dispose();
        }
        /// <summary>
        /// The date is computed by ActivitySyncSettings.GetPastActivityDate. This helper only casts
        /// the argument and forwards the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime GetPastActivityDate(object a) {
            return ((ActivitySyncSettings)a).GetPastActivityDate();
        }
        /// <summary>
        /// This is the counterpart to GetPastActivityDate. Together they give the start and end of
        /// the activity range that SetFromDate and SetToDate can pass to a SyncNowForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime GetFutureActivityDate(object a) {
            return ((ActivitySyncSettings)a).GetFutureActivityDate();
        }
        /// <summary>
        /// DateTime is a value type taken directly, so it involves no boxing or cast; only the
        /// target form is cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFromDate(object a, DateTime value) {
            ((SyncNowForm)a).FromDate = value;
        }
        /// <summary>
        /// This writes the end of the range; the matching start is written by SetFromDate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToDate(object a, DateTime value) {
            ((SyncNowForm)a).ToDate = value;
        }
        /// <summary>
        /// Like GetOverwriteAction, this returns the property boxed as object, and SetActivityType
        /// casts it back to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetActivityType(object a) {
            return ((ConfigurationItem)a).ActivityType;
        }
        /// <summary>
        /// A value that is not a string, such as a boxed object from another source, throws
        /// InvalidCastException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetActivityType(object a, object b) {
            ((SyncNowForm)a).ActivityType = (string)b;
        }
        /// <summary>
        /// Returns the calendar-specific two-way warning text from LangStrings, typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCalendarTwoWaySyncWarning() {
            return LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_Act4Outlook_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Calendar_is_cleared_prior_to_the_first_sync_;
        }
        /// <summary>
        /// This is the contacts counterpart of GetCalendarTwoWaySyncWarning. The two differ only in
        /// which LangStrings entry they read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetContactsTwoWaySyncWarning() {
            return LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_Act4Outlook_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Contacts_list_is_cleared_prior_to_the_first_sync_;
        }
        /// <summary>
        /// This selects a tab by its position in TabPages. SetSelectedTabPage selects one by page
        /// reference instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSelectedTabPageIndex(object a, int b) {
            ((DevExpress.XtraTab.XtraTabControl)a).SelectedTabPageIndex = b;
        }
        /// <summary>
        /// Dispose(bool) is protected on Form, and this call compiles only because the helper is
        /// declared inside SyncSettingsForm. Passing true also releases managed components, while
        /// false frees only unmanaged resources.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object a, bool b) {
            ((SyncSettingsForm)a).Dispose(b);
        }
        /// <summary>
        /// This must be paired with a later EndInitialize on the same object. Properties set in
        /// between are applied together when EndInit runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BeginInitialize(object a) {
            ((ISupportInitialize)a).BeginInit();
        }
        /// <summary>
        /// Layout suspension nests, so each call needs a matching ResumeControlLayout before layout
        /// runs again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object a) {
            ((System.Windows.Forms.Control)a).SuspendLayout();
        }
        /// <summary>
        /// Returns the CheckEdit's repository item. SetCheckEditCaption then casts that object to
        /// BaseRepositoryItemCheckEdit to set the caption.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCheckEditProperties(object a) {
            return ((CheckEdit)a).Properties;
        }
        /// <summary>
        /// This gives access to the progress bar's repository settings, in the same way as
        /// GetCheckEditProperties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetProgressBarProperties(object a) {
            return ((MarqueeProgressBarControl)a).Properties;
        }
        /// <summary>
        /// This does the same as SuspendControlLayout, but the cast requires an XtraForm, so a
        /// plain Control throws here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendFormLayout(object a) {
            ((XtraForm)a).SuspendLayout();
        }
        /// <summary>
        /// When true, the label parses its text for HTML-style formatting tags instead of showing
        /// them literally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAllowHtmlString(object a, bool b) {
            ((LabelControl)a).AllowHtmlString = b;
        }
        /// <summary>
        /// AutoSizeMode decides whether the label grows horizontally, vertically, or not at all to
        /// fit its text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelAutoSizeMode(object a, LabelAutoSizeMode b) {
            ((LabelControl)a).AutoSizeMode = b;
        }
        /// <summary>
        /// Location is relative to the parent's client area. Point(0, 0) puts the control at the
        /// parent's top-left corner.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLocation(object a, Point b) {
            ((System.Windows.Forms.Control)a).Location = b;
        }
        /// <summary>
        /// Name identifies the control in its parent's Controls collection, separately from any
        /// text it displays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object a, object b) {
            ((System.Windows.Forms.Control)a).Name = (string)b;
        }
        /// <summary>
        /// Size is in pixels before any automatic scaling set through SetAutoScaleDimensions and
        /// SetAutoScaleMode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object a, Size b) {
            ((System.Windows.Forms.Control)a).Size = b;
        }
        /// <summary>
        /// TabIndex orders keyboard focus among controls that share the same parent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object a, int b) {
            ((System.Windows.Forms.Control)a).TabIndex = b;
        }
        /// <summary>
        /// The page argument is cast to XtraTabPage, so a null page passes the cast and is handed
        /// to the tab control as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSelectedTabPage(object a, object b) {
            ((DevExpress.XtraTab.XtraTabControl)a).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)b;
        }
        /// <summary>
        /// Returns the live page collection. AddTabPages casts it to XtraTabPageCollection to
        /// append pages.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTabPages(object a) {
            return ((DevExpress.XtraTab.XtraTabControl)a).TabPages;
        }
        /// <summary>
        /// AddRange appends the array's pages in array order, and a page's position in that order
        /// is the index SetSelectedTabPageIndex uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddTabPages(object a, object b) {
            ((DevExpress.XtraTab.XtraTabPageCollection)a).AddRange((DevExpress.XtraTab.XtraTabPage[])b);
        }
        /// <summary>
        /// Returns the page's appearance group. GetPageClientAppearance then picks its client-area
        /// part.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTabPageAppearance(object a) {
            return ((DevExpress.XtraTab.XtraTabPage)a).Appearance;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPageClientAppearance(object a) {
            // The client-area appearance comes back as object. SetBackColor then casts it to
            // AppearanceObject to color it.
            return ((DevExpress.XtraTab.PageAppearance)a).PageClient;
        }
        /// <summary>
        /// This reads the system Control color fresh on each call, so it follows the current
        /// Windows theme.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetControlColor() {
            return SystemColors.Control;
        }
        /// <summary>
        /// A DevExpress appearance uses BackColor only when Options.UseBackColor is true, which is
        /// set through GetAppearanceOptions and SetUseBackColor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object a, Color b) {
            ((AppearanceObject)a).BackColor = b;
        }
        /// <summary>
        /// Returns the appearance flags object. SetUseBackColor casts it to AppearanceOptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAppearanceOptions(object a) {
            return ((AppearanceObject)a).Options;
        }
        /// <summary>
        /// When this is false, a BackColor set on the appearance is ignored in favor of the skin
        /// default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseBackColor(object a, bool b) {
            ((AppearanceOptions)a).UseBackColor = b;
        }
        /// <summary>
        /// This returns Control.Controls just as GetFormControls does, and both cast only to
        /// Control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControls(object a) {
            return ((System.Windows.Forms.Control)a).Controls;
        }
        /// <summary>
        /// Adding a control that already has a parent moves it, because WinForms removes it from
        /// its old parent first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddControl(object a, object b) {
            ((System.Windows.Forms.Control.ControlCollection)a).Add((System.Windows.Forms.Control)b);
        }
        /// <summary>
        /// This sets the size through the XtraTabPage cast rather than through Control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTabPageSize(object a, Size b) {
            ((DevExpress.XtraTab.XtraTabPage)a).Size = b;
        }
        /// <summary>
        /// Returns the button's image settings. SetImage casts them to the ImageOptions base type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetButtonImageOptions(object a) {
            return ((SimpleButton)a).ImageOptions;
        }
        /// <summary>
        /// ResourceManager.GetObject returns null for a missing key, and that null can flow into
        /// SetImage.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object a, object b) {
            return ((ResourceManager)a).GetObject((string)b);
        }
        /// <summary>
        /// A null image passes the cast and leaves the button with no image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetImage(object a, object b) {
            ((ImageOptions)a).Image = (Image)b;
        }
        /// <summary>
        /// Each call adds one more subscription, so calling it twice with the same handler makes
        /// the handler run twice per click.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object a, object b) {
            ((System.Windows.Forms.Control)a).Click += (EventHandler)b;
        }
        /// <summary>
        /// The target is the repository item returned by GetCheckEditProperties, not the CheckEdit
        /// control itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCheckEditCaption(object a, object b) {
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)a).Caption = (string)b;
        }
        /// <summary>
        /// The repository item must be a RepositoryItemButtonEdit or a subclass, otherwise the cast
        /// throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEditorButtons(object a) {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)a).Buttons;
        }
        /// <summary>
        /// The buttons are appended after any that already exist in the collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddEditorButtons(object a, object b) {
            ((DevExpress.XtraEditors.Controls.EditorButtonCollection)a).AddRange((DevExpress.XtraEditors.Controls.EditorButton[])b);
        }
        /// <summary>
        /// TextEditStyle controls whether the text part can be typed into, or whether only the
        /// buttons respond.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTextEditStyle(object a, DevExpress.XtraEditors.Controls.TextEditStyles b) {
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)a).TextEditStyle = b;
        }
        /// <summary>
        /// The handler runs whenever the combo box's selected index changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object a, object b) {
            ((ComboBoxEdit)a).SelectedIndexChanged += (EventHandler)b;
        }
        /// <summary>
        /// EditValue is passed through untyped, so interpreting it is left to the marquee bar.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEditValue(object a, object b) {
            ((MarqueeProgressBarControl)a).EditValue = b;
        }
        /// <summary>
        /// ResourceManager.GetString returns null for a missing key, and uses the current UI
        /// culture when looking it up.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object a, object b) {
            return ((ResourceManager)a).GetString((string)b);
        }
        /// <summary>
        /// When true, the combo box lists its items in sorted order rather than insertion order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetComboBoxSorted(object a, bool b) {
            ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)a).Sorted = b;
        }
        /// <summary>
        /// This changes only the border around the panel, not the controls inside it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPanelBorderStyle(object a, DevExpress.XtraEditors.Controls.BorderStyles b) {
            ((PanelControl)a).BorderStyle = b;
        }
        /// <summary>
        /// Returns the ProgressPanel's appearance, which SetBackColor and GetAppearanceOptions can
        /// then modify.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStyleControlAppearance(object a) {
            return ((DevExpress.XtraWaitForm.ProgressPanel)a).Appearance;
        }
        /// <summary>
        /// Transparent lets whatever lies behind the element show through where it would otherwise
        /// paint a background.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor() {
            return System.Drawing.Color.Transparent;
        }
        /// <summary>
        /// The caption is the heading text the progress panel displays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetProgressPanelCaption(object a, object b) {
            ((DevExpress.XtraWaitForm.ProgressPanel)a).Caption = (string)b;
        }
        /// <summary>
        /// This returns a fixed named color, unaffected by the current theme.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetDodgerBlueColor() {
            return System.Drawing.Color.DodgerBlue;
        }
        /// <summary>
        /// This is the design-time reference size. If it is 6x13 and the running font measures
        /// 7x15, controls scale by 7/6 horizontally and 15/13 vertically.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object a, SizeF b) {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleDimensions = b;
        }
        /// <summary>
        /// The mode decides whether the dimensions above are compared against font size or screen
        /// DPI.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object a, AutoScaleMode b) {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleMode = b;
        }
        /// <summary>
        /// ClientSize excludes the title bar and borders, so the outer form ends up larger than
        /// this size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object a, Size b) {
            ((System.Windows.Forms.Form)a).ClientSize = b;
        }
        /// <summary>
        /// This reads the same Controls property as GetControls, typically called with the form
        /// itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFormControls(object a) {
            return ((System.Windows.Forms.Control)a).Controls;
        }
        /// <summary>
        /// The border style decides whether the user can resize the form by dragging its edges.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object a, FormBorderStyle b) {
            ((System.Windows.Forms.Form)a).FormBorderStyle = b;
        }
        /// <summary>
        /// This hides or disables the title-bar maximize button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object a, bool b) {
            ((System.Windows.Forms.Form)a).MaximizeBox = b;
        }
        /// <summary>
        /// This hides or disables the title-bar minimize button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMinimizeBox(object a, bool b) {
            ((System.Windows.Forms.Form)a).MinimizeBox = b;
        }
        /// <summary>
        /// This sets Name through Control, just as SetControlName does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormName(object a, object b) {
            ((System.Windows.Forms.Control)a).Name = (string)b;
        }
        /// <summary>
        /// The start position only takes effect if it is set before the form is first shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object a, FormStartPosition b) {
            ((System.Windows.Forms.Form)a).StartPosition = b;
        }
        /// <summary>
        /// FormClosing handlers can cancel the close by setting e.Cancel to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddFormClosingHandler(object a, object b) {
            ((System.Windows.Forms.Form)a).FormClosing += (System.Windows.Forms.FormClosingEventHandler)b;
        }
        /// <summary>
        /// Load runs once, before the form is first displayed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object a, object b) {
            ((System.Windows.Forms.Form)a).Load += (System.EventHandler)b;
        }
        /// <summary>
        /// This completes the matching BeginInitialize and applies the batched property changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EndInitialize(object a) {
            ((ISupportInitialize)a).EndInit();
        }
        /// <summary>
        /// Passing true lays out pending changes at once. Passing false defers them until
        /// PerformControlLayout or the next layout event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object a, bool b) {
            ((System.Windows.Forms.Control)a).ResumeLayout(b);
        }
        /// <summary>
        /// This forces a layout pass immediately, which is needed after resuming with false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object a) {
            ((System.Windows.Forms.Control)a).PerformLayout();
        }
        /// <summary>
        /// This ends a SuspendFormLayout through the XtraForm cast. Passing true performs any
        /// pending layout immediately.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeFormLayout(object a, bool b) {
            ((XtraForm)a).ResumeLayout(b);
        }
    }
}
