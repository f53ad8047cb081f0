/*
 * Declares a ribbon-style Windows Forms window built around a DevExpress wizard control, with its
 * pages, grids, editors, check boxes and a full rich-text formatting ribbon all held as fields.
 * The constructor takes two framework objects and a configuration item, stores them, and only then
 * calls InitializeComponent to build the controls. Callers set table name, template path, mode
 * flags, a set of contact IDs and a schedule item through plain properties, none of which
 * validates or copies what it is given. The remaining private fields hold the form's own state,
 * and in this code only the lists, the queue and the logger are given starting values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AWAI.Framework;
using AWAI.Framework.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraWizard;
using KAPI.Classes.Fields;
using KAPI.Classes.Histories;
using Mailmerge4Act.Merge;
using Mailmerge4Act.Plugin;
using Mailmerge4Act.Plugin.Classes.ScheduleSend;
using LanraTro.Config;

namespace OptinManagerWeb.Forms
{
	public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Readonly, so the constructor is the only place it can be assigned; the reference passed
		/// in is stored as is, and null is not rejected.
		/// </summary>
		private readonly AWAIFramework awaiFramework;
		/// <summary>
		/// Same rule as the field above: set once in the constructor and fixed for the form's
		/// lifetime.
		/// </summary>
		private readonly KAPIFramework kapiFramework;
		/// <summary>
		/// Unlike the two framework fields this one is not readonly, so code inside the class may
		/// swap the configuration after construction.
		/// </summary>
		private ConfigurationItem configuration;
		/// <summary>
		/// Starts as an empty list rather than null, so code can enumerate or add to it before
		/// anything has been loaded.
		/// </summary>
		private List<Field> fields = new List<Field>();
		private List<DBField> dbFields = new List<DBField>();
		/// <summary>
		/// Defaults to false, since no initializer or shown code sets it.
		/// </summary>
		private bool isLoaded;
		private List<Contact> contacts = new List<Contact>();
		private List<Contact> selectedContacts = new List<Contact>();
		/// <summary>
		/// Has no initializer, so it is null until something assigns it; code that enumerates it
		/// first would throw NullReferenceException.
		/// </summary>
		private List<HistoryType> historyTypes;
		/// <summary>
		/// Field initializers run before the constructor body, so the static CreateLogger call has
		/// already run and the logger exists before InitializeComponent.
		/// </summary>
		private readonly Mailmerge4Act.Plugin.Logger logger = CreateLogger();
		/// <summary>
		/// Defaults to 0; an int counter, so it would wrap past int.MaxValue in an unchecked
		/// context.
		/// </summary>
		private int processedCount;
		private BackgroundWorker backgroundWorker;
		private bool isBriteVerifyForm;
		private InsertMergeFieldForm insertMergeFieldForm;
		/// <summary>
		/// A public field rather than a property, so callers write it directly and no accessor runs
		/// when it changes.
		/// </summary>
		public bool IsHTMLMerge;
		/// <summary>
		/// Null until assigned, unlike the single backgroundWorker field, which is also null;
		/// neither gets a value in this code.
		/// </summary>
		private List<BackgroundWorker> backgroundWorkers;
		private string tableName;
		private string templateFile;
		private bool merge2Word;
		private bool editScheduleSend;
		private bool sendEmailBlast;
		private bool fromStationery;
		private bool isSending;
		/// <summary>
		/// Backing field for ContactIdsForEmailBlast; null until a caller sets it, so readers must
		/// expect null.
		/// </summary>
		private HashSet<Guid> contactIdsForEmailBlast;
		/// <summary>
		/// Fully qualified as System.Timers.Timer, which raises its Elapsed event on a thread-pool
		/// thread rather than the UI thread, so any handler that touches controls has to marshal
		/// back to the form.
		/// </summary>
		private System.Timers.Timer timer;
		private ScheduleConfigItem scheduleConfigItem;
		/// <summary>
		/// Unlike the other collections it has no initializer and stays null until assigned.
		/// </summary>
		private HashSet<Guid> processedContactIds;
		private OAuthTokens oauthTokens;
		private List<string> emailAddresses;
		private List<Guid> contactIds;
		/// <summary>
		/// Created empty at construction, so Count is 0 and Dequeue would throw
		/// InvalidOperationException until IDs are enqueued.
		/// </summary>
		private Queue<Guid> contactIdQueue = new Queue<Guid>();
		/// <summary>
		/// No code here assigns it, so it stays null until component setup does.
		/// </summary>
		private IContainer components;
		private FormAssistant formAssistant;
		/// <summary>
		/// None of the control fields from here on has an initializer, so each is null until the
		/// InitializeComponent call in the constructor assigns it; reading them earlier throws
		/// NullReferenceException.
		/// </summary>
		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
		private WizardControl wizardControl;
		private WelcomeWizardPage welcomeWizardPage;
		private WizardPage wizardPage1;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private RadioButton radioButton3;
		private LabelControl labelControl1;
		private CompletionWizardPage completionWizardPage;
		private WizardPage wizardPage2;
		private SimpleButton simpleButton1;
		private LabelControl labelControl2;
		private TextEdit textEdit1;
		private GroupControl groupControl1;
		private DataLayoutControl dataLayoutControl;
		private SimpleButton simpleButton2;
		private SimpleButton simpleButton3;
		private SimpleButton simpleButton4;
		private SimpleButton simpleButton5;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private EmptySpaceItem emptySpaceItem1;
		private SimpleButton simpleButton6;
		private SimpleButton simpleButton7;
		private LayoutControlItem layoutControlItem7;
		private LayoutControlItem layoutControlItem8;
		private ComboBoxEdit comboBoxEdit1;
		private LabelControl labelControl3;
		private System.Windows.Forms.Label label1;
		private WizardPage wizardPage3;
		private DevExpress.XtraGrid.GridControl gridControl3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private System.Windows.Forms.Label label2;
		private LabelControl labelControl4;
		private LabelControl labelControl5;
		private LabelControl labelControl6;
		private Panel panel1;
		private LabelControl labelControl7;
		private WizardPage wizardPage4;
		private MemoEdit memoEdit1;
		private MarqueeProgressBarControl marqueeProgressBarControl;
		private Panel panel2;
		private SimpleButton simpleButton8;
		private TextEdit textEdit2;
		private LabelControl labelControl8;
		private WizardPage wizardPage5;
		private Panel panel3;
		private LabelControl labelControl9;
		private TimeEdit timeEdit;
		private DateEdit dateEdit;
		private CheckEdit checkEdit1;
		private CheckEdit checkEdit2;
		private LabelControl labelControl10;
		private WizardPage wizardPage6;
		private SimpleButton simpleButton9;
		private GroupControl groupControl2;
		private LabelControl labelControl11;
		private CheckEdit checkEdit3;
		private CheckEdit checkEdit4;
		private LabelControl labelControl12;
		private TextEdit textEdit3;
		private TextEdit textEdit4;
		private LabelControl labelControl13;
		private TextEdit textEdit5;
		private LabelControl labelControl14;
		private WizardPage wizardPage7;
		private TextEdit textEdit6;
		private CheckEdit checkEdit5;
		private GroupControl groupControl3;
		private LabelControl labelControl15;
		private LabelControl labelControl16;
		private LabelControl labelControl17;
		private LabelControl labelControl18;
		private LabelControl labelControl19;
		private SpinEdit spinEdit1;
		private SpinEdit spinEdit2;
		private CheckEdit checkEdit6;
		private WizardPage wizardPage8;
		private DevExpress.XtraEditors.ListBoxControl listBoxControl;
		private SimpleButton simpleButton10;
		private SimpleButton simpleButton11;
		private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
		private WizardPage wizardPage9;
		private RichEditControl richEditControl;
		private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl2;
		private DevExpress.XtraRichEdit.UI.PasteItem pasteItem;
		private DevExpress.XtraRichEdit.UI.CutItem cutItem;
		private DevExpress.XtraRichEdit.UI.CopyItem copyItem;
		private DevExpress.XtraRichEdit.UI.PasteSpecialItem pasteSpecialItem;
		private BarButtonGroup barButtonGroup1;
		private DevExpress.XtraRichEdit.UI.ChangeFontNameItem changeFontNameItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemFontEdit repositoryItemFontEdit;
		private DevExpress.XtraRichEdit.UI.ChangeFontSizeItem changeFontSizeItem;
		private DevExpress.XtraRichEdit.Design.RepositoryItemRichEditFontSizeEdit repositoryItemRichEditFontSizeEdit;
		private DevExpress.XtraRichEdit.UI.FontSizeIncreaseItem fontSizeIncreaseItem;
		private DevExpress.XtraRichEdit.UI.FontSizeDecreaseItem fontSizeDecreaseItem;
		private BarButtonGroup barButtonGroup2;
		private DevExpress.XtraRichEdit.UI.ToggleFontBoldItem toggleFontBoldItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontItalicItem toggleFontItalicItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontUnderlineItem toggleFontUnderlineItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontDoubleUnderlineItem toggleFontDoubleUnderlineItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontStrikeoutItem toggleFontStrikeoutItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontDoubleStrikeoutItem toggleFontDoubleStrikeoutItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontSuperscriptItem toggleFontSuperscriptItem;
		private DevExpress.XtraRichEdit.UI.ToggleFontSubscriptItem toggleFontSubscriptItem;
		private BarButtonGroup barButtonGroup3;
		private DevExpress.XtraRichEdit.UI.ChangeFontColorItem changeFontColorItem;
		private DevExpress.XtraRichEdit.UI.ChangeFontHighlightColorItem changeFontHighlightColorItem;
		private DevExpress.XtraRichEdit.UI.ChangeTextCaseItem changeTextCaseItem;
		private DevExpress.XtraRichEdit.UI.MakeTextUpperCaseItem makeTextUpperCaseItem;
		private DevExpress.XtraRichEdit.UI.MakeTextLowerCaseItem makeTextLowerCaseItem;
		private DevExpress.XtraRichEdit.UI.CapitalizeEachWordCaseItem capitalizeEachWordCaseItem;
		private DevExpress.XtraRichEdit.UI.ToggleTextCaseItem toggleTextCaseItem;
		private DevExpress.XtraRichEdit.UI.ClearFormattingItem clearFormattingItem;
		private BarButtonGroup barButtonGroup4;
		private DevExpress.XtraRichEdit.UI.ToggleBulletedListItem toggleBulletedListItem;
		private DevExpress.XtraRichEdit.UI.ToggleNumberingListItem toggleNumberingListItem;
		private DevExpress.XtraRichEdit.UI.ToggleMultiLevelListItem toggleMultiLevelListItem;
		private BarButtonGroup barButtonGroup5;
		private DevExpress.XtraRichEdit.UI.DecreaseIndentItem decreaseIndentItem;
		private DevExpress.XtraRichEdit.UI.IncreaseIndentItem increaseIndentItem;
		private DevExpress.XtraRichEdit.UI.ToggleShowWhitespaceItem toggleShowWhitespaceItem;
		private BarButtonGroup barButtonGroup6;
		private DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentLeftItem toggleParagraphAlignmentLeftItem;
		private DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentCenterItem toggleParagraphAlignmentCenterItem;
		private DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentRightItem toggleParagraphAlignmentRightItem;
		private DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentJustifyItem toggleParagraphAlignmentJustifyItem;
		private BarButtonGroup barButtonGroup7;
		private DevExpress.XtraRichEdit.UI.ChangeParagraphLineSpacingItem changeParagraphLineSpacingItem;
		private DevExpress.XtraRichEdit.UI.SetSingleParagraphSpacingItem setSingleParagraphSpacingItem;
		private DevExpress.XtraRichEdit.UI.SetSesquialteralParagraphSpacingItem setSesquialteralParagraphSpacingItem;
		private DevExpress.XtraRichEdit.UI.SetDoubleParagraphSpacingItem setDoubleParagraphSpacingItem;
		private DevExpress.XtraRichEdit.UI.ShowLineSpacingFormItem showLineSpacingFormItem;
		private DevExpress.XtraRichEdit.UI.AddSpacingBeforeParagraphItem addSpacingBeforeParagraphItem;
		private DevExpress.XtraRichEdit.UI.RemoveSpacingBeforeParagraphItem removeSpacingBeforeParagraphItem;
		private DevExpress.XtraRichEdit.UI.AddSpacingAfterParagraphItem addSpacingAfterParagraphItem;
		private DevExpress.XtraRichEdit.UI.RemoveSpacingAfterParagraphItem removeSpacingAfterParagraphItem;
		private DevExpress.XtraRichEdit.UI.ChangeParagraphBackColorItem changeParagraphBackColorItem;
		private DevExpress.XtraRichEdit.UI.GalleryChangeStyleItem galleryChangeStyleItem;
		private DevExpress.XtraRichEdit.UI.FindItem findItem;
		private DevExpress.XtraRichEdit.UI.ReplaceItem replaceItem;
		private DevExpress.XtraRichEdit.UI.HomeRibbonPage homeRibbonPage;
		private DevExpress.XtraRichEdit.UI.ClipboardRibbonPageGroup clipboardRibbonPageGroup;
		private DevExpress.XtraRichEdit.UI.FontRibbonPageGroup fontRibbonPageGroup;
		private DevExpress.XtraRichEdit.UI.ParagraphRibbonPageGroup paragraphRibbonPageGroup;
		private DevExpress.XtraRichEdit.UI.StylesRibbonPageGroup stylesRibbonPageGroup;
		private DevExpress.XtraRichEdit.UI.EditingRibbonPageGroup editingRibbonPageGroup;
		private DevExpress.XtraRichEdit.UI.RichEditBarController richEditBarController;
		private WizardPage wizardPage10;
		private System.Windows.Forms.Panel panel4;
		private DevExpress.XtraEditors.MemoEdit memoEdit2;
		private DevExpress.XtraEditors.LabelControl labelControl20;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
		private DevExpress.XtraEditors.CheckEdit checkEdit7;
		private DevExpress.XtraEditors.LabelControl labelControl21;
		private DevExpress.XtraEditors.LabelControl labelControl22;

		/// <summary>
		/// When true the form's mode differs; the getter and setter only read and write
		/// isBriteVerifyForm, with no side effects.
		/// </summary>
		public bool IsBriteVerifyForm
		{
			// NoInlining makes the JIT compile this accessor as a real call instead of copying its
			// body into call sites; the value returned is the same either way.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return isBriteVerifyForm;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				isBriteVerifyForm = value;
			}
		}
		/// <summary>
		/// Plain pass-through to tableName: null or an empty string is stored without a check.
		/// </summary>
		public string TableName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return tableName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				tableName = value;
			}
		}
		/// <summary>
		/// Stores whatever path string is given; the setter does not check that the file exists or
		/// that the value is non-null.
		/// </summary>
		public string TemplateFile
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return templateFile;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				templateFile = value;
			}
		}
		/// <summary>
		/// Simple flag; setting it only changes merge2Word and triggers no other work.
		/// </summary>
		public bool Merge2Word
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return merge2Word;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				merge2Word = value;
			}
		}
		/// <summary>
		/// Simple flag over editScheduleSend; nothing here reacts when it changes.
		/// </summary>
		public bool EditScheduleSend
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return editScheduleSend;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				editScheduleSend = value;
			}
		}
		/// <summary>
		/// Simple flag over sendEmailBlast, read and written with no checks.
		/// </summary>
		public bool SendEmailBlast
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return sendEmailBlast;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				sendEmailBlast = value;
			}
		}
		/// <summary>
		/// Simple flag over fromStationery, read and written with no checks.
		/// </summary>
		public bool FromStationery
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return fromStationery;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				fromStationery = value;
			}
		}
		/// <summary>
		/// The getter returns the stored HashSet itself, not a copy, so a caller that adds or
		/// removes IDs through it changes the form's set directly.
		/// </summary>
		public HashSet<Guid> ContactIdsForEmailBlast
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return contactIdsForEmailBlast;
			}
			// Keeps the caller's reference: later changes the caller makes to that set are seen by
			// the form, and assigning null is allowed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				contactIdsForEmailBlast = value;
			}
		}
		/// <summary>
		/// Internal, so only code in the same assembly can read or replace the schedule item; it is
		/// null until set.
		/// </summary>
		internal ScheduleConfigItem ScheduleConfigItem
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return scheduleConfigItem;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				scheduleConfigItem = value;
			}
		}

		/// <summary>
		/// Field initializers (empty lists, the queue, the logger) have already run by the time
		/// this body starts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SendEmailWizard(AWAIFramework api, KAPIFramework kapi, ConfigurationItem config)
		{
			// The three dependencies are stored before InitializeComponent so they are already in
			// place for anything that runs while the controls are being set up.
			this.kapiFramework = kapi;
			this.awaiFramework = api;
			// No argument is checked here; a null configuration is stored and only fails later
			// where it is used.
			this.configuration = config;
			// Must come after the assignments above and is the only place in the constructor where
			// the control fields get values.
			InitializeComponent();
		}

		/// <summary>
		/// The handler body is empty, so a click on this page has no effect beyond whatever the
		/// wizard control does itself.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void wizardPage1_Click(object sender, EventArgs e)
		{
		}
	}
}
