/*
 * Gathers small static proxies that let the rest of Ribbon1 work with license, configuration,
 * Outlook, threading, text, form, resource and activity objects through plain object references.
 * Most proxies cast their object arguments to one concrete type, make a single member access or
 * call, and return the result, typed as object when it is a reference. A wrong-typed argument
 * throws InvalidCastException inside the proxy, and a null one throws NullReferenceException at
 * the member access, except where the target is string and the string call accepts null. The only
 * class state touched directly is the static _outlookApplication field, written by
 * SetOutlookApplication and read by GetOutlookApplication. Because no proxy is inlined, the JIT
 * compiles each one separately on first call, so a type from another assembly named inside it is
 * resolved then rather than when the caller is compiled.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using outlook = Microsoft.Office.Interop.Outlook;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace MelriVia.OutlookAddin
{
  public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
  {
    #region License

    /// <summary>
    /// The handler must be a QLicenseManager.LicenseDeletedEventHandler or the cast throws; with an
    /// ordinary event, it only comes off if it equals the attached delegate, meaning the same
    /// target and method.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RemoveLicenseDeletedHandler(object licenseManager, object handler)
    {
      ((MelriVia.Lic.QLicenseManager)licenseManager).LicenseDeleted -= (MelriVia.Lic.QLicenseManager.LicenseDeletedEventHandler)handler;
    }

    /// <summary>
    /// With an ordinary event, attaching the same delegate twice registers it twice, so it runs
    /// twice per LicenseDeleted and needs two removals.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AddLicenseDeletedHandler(object licenseManager, object handler)
    {
      ((MelriVia.Lic.QLicenseManager)licenseManager).LicenseDeleted += (MelriVia.Lic.QLicenseManager.LicenseDeletedEventHandler)handler;
    }

    /// <summary>
    /// Nothing here caches license values; IsLicenseExpirationDateValid and
    /// GetLicenseExpirationDate read the manager's properties on each call, so they reflect
    /// whatever this refresh changes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RefreshLicenseExpiryDate(object licenseManager)
    {
      ((MelriVia.Lic.QLicenseManager)licenseManager).RefreshExpiryDate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsLicenseExpirationDateValid(object licenseManager)
    {
      return ((MelriVia.Lic.QLicenseManager)licenseManager).IsLicenseExpirationDateValid;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLicensePrefix(object licenseManager)
    {
      return ((MelriVia.Lic.QLicenseManager)licenseManager).LicensePrefix;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetLicenseExpirationDate(object licenseManager)
    {
      return ((MelriVia.Lic.QLicenseManager)licenseManager).LicenseExpirationDate;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DisableLicense(object licenseManager)
    {
      ((MelriVia.Lic.QLicenseManager)licenseManager).SetDisabled();
    }

    #endregion

    #region Outlook Application

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetOutlookApplication()
    {
      return _outlookApplication;
    }

    /// <summary>
    /// The cast runs before the assignment, so a wrong-typed argument throws and leaves the
    /// previous value in place, while null passes the cast and clears the field.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetOutlookApplication(object application)
    {
      _outlookApplication = (outlook.Application)application;
    }

    /// <summary>
    /// Globals.ThisAddIn is the generated accessor for the running add-in object; it is returned as
    /// object without a cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetThisAddIn()
    {
      return Globals.ThisAddIn;
    }

    #endregion

    #region Sync Settings

    /// <summary>
    /// The application argument is cast the same way SetOutlookApplication casts it, so the value
    /// returned by GetOutlookApplication can be passed straight in.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeSyncEngine(object syncEngine, object application)
    {
      ((MelriVia.OutlookAddin.Classes.SyncEngine)syncEngine).Initialize((outlook.Application)application);
    }

    /// <summary>
    /// The returned object is what GetPastActivityDate and GetFutureActivityDate expect; the
    /// general SyncSettings proxies accept it only if its runtime type is a SyncSettings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetActivitySyncSettings(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).ActivitySyncSettings;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsSyncEnabled(object syncSettings)
    {
      return ((MelriVia.Config.SyncSettings)syncSettings).Enabled;
    }

    /// <summary>
    /// Activity and contact configs load through different manager types, but both save proxies
    /// cast the item to SyncConfigItem, the same type the tick proxies use, so one pair of tick
    /// proxies serves both.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LoadActivitySyncConfig(object configManager)
    {
      return ((Act4Outlook.Config.ActivitySyncConfigManager)configManager).LoadConfig();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long GetLastSyncTicks(object configItem)
    {
      return ((Act4Outlook.Config.SyncConfigItem)configItem).LastSyncTicks;
    }

    /// <summary>
    /// Only the item in memory changes; nothing here writes it back, so a caller that needs the
    /// value kept passes the item to SaveActivitySyncConfig or SaveContactSyncConfig afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLastSyncTicks(object configItem, long ticks)
    {
      ((Act4Outlook.Config.SyncConfigItem)configItem).LastSyncTicks = ticks;
    }

    /// <summary>
    /// The manager's bool comes back unchanged; the proxy neither retries nor logs when it is
    /// false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool SaveActivitySyncConfig(object configManager, object configItem)
    {
      return ((Act4Outlook.Config.ActivitySyncConfigManager)configManager).SaveConfig((Act4Outlook.Config.SyncConfigItem)configItem);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetContactSyncSettings(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).ContactSyncSettings;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LoadContactSyncConfig(object configManager)
    {
      return ((Act4Outlook.Config.ContactSyncConfigManager)configManager).LoadConfig();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool SaveContactSyncConfig(object configManager, object configItem)
    {
      return ((Act4Outlook.Config.ContactSyncConfigManager)configManager).SaveConfig((Act4Outlook.Config.SyncConfigItem)configItem);
    }

    /// <summary>
    /// Can be combined with AddTimeSpan and IsLater: a last sync at 10:00 plus an interval of 00:30
    /// gives 10:30, and IsLater(GetNow(), that) becomes true only once the clock passes 10:30.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static TimeSpan GetSyncInterval(object syncSettings)
    {
      return ((MelriVia.Config.SyncSettings)syncSettings).GetSyncInterval();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetPastActivityDate(object activitySyncSettings)
    {
      return ((MelriVia.Config.ActivitySyncSettings)activitySyncSettings).GetPastActivityDate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetFutureActivityDate(object activitySyncSettings)
    {
      return ((MelriVia.Config.ActivitySyncSettings)activitySyncSettings).GetFutureActivityDate();
    }

    /// <summary>
    /// The raw int is passed through; no mapping to named values happens here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetSyncDirection(object syncSettings)
    {
      return ((MelriVia.Config.SyncSettings)syncSettings).SyncDirection;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetActivityType(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).ActivityType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool GetSyncNewRecordsOnly(object syncSettings)
    {
      return ((MelriVia.Config.SyncSettings)syncSettings).SyncNewRecordsOnly;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetOverwriteAction(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).OverwriteAction;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetContactGroupName(object contactSyncSettings)
    {
      return ((MelriVia.Config.ContactSyncSettings)contactSyncSettings).GroupName;
    }

    /// <summary>
    /// As with GetSyncDirection, the int is returned unmapped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetApiType(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).APIType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetActExclusionField(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).ActExclusionField;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetActExclusionValue(object configuration)
    {
      return ((MelriVia.Config.ConfigurationItem)configuration).ActExclusionValue;
    }

    #endregion

    #region Tasks and Threads

    /// <summary>
    /// CancellationToken is a struct but stays linked to its source, so cancelling the source later
    /// is still seen through this copy.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CancellationToken GetCancellationToken(object tokenSource)
    {
      return ((CancellationTokenSource)tokenSource).Token;
    }

    /// <summary>
    /// If the token is already cancelled when Task.Run is called, the action never runs and the
    /// task ends Canceled; cancelling later does not stop a running action unless the action checks
    /// the token. The result is the Task that IsTaskCanceled expects.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RunTask(object action, CancellationToken cancellationToken)
    {
      return Task.Run((Action)action, cancellationToken);
    }

    /// <summary>
    /// True only for the Canceled state; a task that threw is Faulted and one still running is
    /// neither, so both give false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsTaskCanceled(object task)
    {
      return ((Task)task).IsCanceled;
    }

    /// <summary>
    /// Blocks the calling thread for the whole span; called on the UI thread, Outlook's window
    /// stops responding meanwhile.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Sleep(int milliseconds)
    {
      Thread.Sleep(milliseconds);
    }

    /// <summary>
    /// Thread.Start throws ThreadStateException if the thread was already started, so each Thread
    /// object can pass through here only once.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void StartThread(object thread)
    {
      ((Thread)thread).Start();
    }

    /// <summary>
    /// Runs the delegate on the thread that owns the control's handle and blocks the caller until
    /// it finishes; the delegate's return value comes back (null for a void delegate) and its
    /// exceptions are rethrown to the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeOnControl(object control, object method)
    {
      return ((Control)control).Invoke((Delegate)method);
    }

    #endregion

    #region Text and Dates

    /// <summary>
    /// Only Message is taken; inner exceptions and the stack trace are not included.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetExceptionMessage(object exception)
    {
      return ((System.Exception)exception).Message;
    }

    /// <summary>
    /// The result keeps the Kind of dateTime and throws ArgumentOutOfRangeException if it would
    /// pass DateTime.MaxValue or fall before MinValue.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime AddTimeSpan(DateTime dateTime, TimeSpan timeSpan)
    {
      return dateTime + timeSpan;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetNow()
    {
      return DateTime.Now;
    }

    /// <summary>
    /// These comparisons look at ticks only and ignore Kind, so a Utc value and a Local value with
    /// the same clock reading count as equal.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsLater(DateTime left, DateTime right)
    {
      return left > right;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsEarlierOrEqual(DateTime left, DateTime right)
    {
      return left <= right;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsEarlier(DateTime left, DateTime right)
    {
      return left < right;
    }

    /// <summary>
    /// Negative when left is earlier: 09:00 minus 10:30 gives -01:30.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static TimeSpan Subtract(DateTime left, DateTime right)
    {
      return left - right;
    }

    /// <summary>
    /// The implicit conversion gives offset zero for a Utc value and the local zone's offset for
    /// Local or Unspecified values; it throws if the resulting UTC instant falls outside the
    /// DateTime range.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTimeOffset ToDateTimeOffset(DateTime dateTime)
    {
      return dateTime;
    }

    /// <summary>
    /// A null format throws ArgumentNullException and a placeholder above {0} throws
    /// FormatException; a null argument is formatted as empty text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FormatText(object format, object argument)
    {
      return string.Format((string)format, argument);
    }

    /// <summary>
    /// Null parts count as empty: ("a", null, "b", "c") gives "abc".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatText(object first, object second, object third, object fourth)
    {
      return string.Concat((string)first, (string)second, (string)third, (string)fourth);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatText(object first, object second, object third)
    {
      return string.Concat((string)first, (string)second, (string)third);
    }

    /// <summary>
    /// Only the sign of the result matters; null sorts before any string and two nulls compare
    /// equal.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CompareText(object left, object right, StringComparison comparison)
    {
      return string.Compare((string)left, (string)right, comparison);
    }

    /// <summary>
    /// Both sides are cast to string, so this compares content ordinally and case-sensitively
    /// rather than references; two nulls are equal, and a non-string argument throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreEqual(object left, object right)
    {
      return (string)left == (string)right;
    }

    #endregion

    #region Logging and Messages

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void WriteLog(object logger, object message, MelriVia.Log.LogLevel level)
    {
      ((MelriVia.Log.Logger)logger).Log((string)message, level);
    }

    /// <summary>
    /// Modal; the DialogResult names the button that closed the box.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      return MessageBox.Show((string)text, (string)caption, buttons, icon);
    }

    /// <summary>
    /// With the .NET Framework default of shell execution, a document path or URL opens in its
    /// associated program; the result is null when no new process is started, and a returned
    /// Process can be released with DisposeObject.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object StartProcess(object fileName)
    {
      return Process.Start((string)fileName);
    }

    #endregion

    #region Forms

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetReminderText(object reminderForm, object caption, object message, object linkText)
    {
      ((MelriVia.OutlookAddin.Forms.LicenseReminderForm)reminderForm).SetText((string)caption, (string)message, (string)linkText);
    }

    /// <summary>
    /// A Location set through SetFormLocation is honoured at show time only when StartPosition is
    /// Manual, so this call belongs before the location is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetStartPosition(object form, FormStartPosition startPosition)
    {
      ((Form)form).StartPosition = startPosition;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPrimaryScreen()
    {
      return Screen.PrimaryScreen;
    }

    /// <summary>
    /// The working area excludes the taskbar; for example, a 400×300 form placed at the lower right
    /// of a 1920×1040 area at (0,0) needs the location (1920−400, 1040−300) = (1520, 740).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static System.Drawing.Rectangle GetWorkingArea(object screen)
    {
      return ((Screen)screen).WorkingArea;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetControlWidth(object control)
    {
      return ((Control)control).Width;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetControlHeight(object control)
    {
      return ((Control)control).Height;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormLocation(object form, System.Drawing.Point location)
    {
      ((Form)form).Location = location;
    }

    /// <summary>
    /// Blocks until the form closes; a form shown modally is not disposed on close, so the caller
    /// disposes it, for instance with DisposeObject.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DialogResult ShowFormDialog(object form)
    {
      return ((Form)form).ShowDialog();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetHistoryContactId(object historyListForm, Guid value)
    {
      ((MelriVia.OutlookAddin.Forms.HistoryListForm)historyListForm).ContactID = value;
    }

    #endregion

    #region Assembly and Resources

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetExecutingAssembly()
    {
      return Assembly.GetExecutingAssembly();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyLocation(object assembly)
    {
      return ((Assembly)assembly).Location;
    }

    /// <summary>
    /// GetVersionInfo throws FileNotFoundException for a missing file, and FileVersion can be null
    /// when the file has no version resource.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFileVersionInfo(object fileName)
    {
      return FileVersionInfo.GetVersionInfo((string)fileName);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFileVersion(object versionInfo)
    {
      return ((FileVersionInfo)versionInfo).FileVersion;
    }

    /// <summary>
    /// GetManifestResourceStream matches the full resource name case-sensitively and returns null
    /// when no resource has that name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetManifestResourceNames(object assembly)
    {
      return ((Assembly)assembly).GetManifestResourceNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetManifestResourceStream(object assembly, object resourceName)
    {
      return ((Assembly)assembly).GetManifestResourceStream((string)resourceName);
    }

    /// <summary>
    /// Reads from the reader's current position to the end, so a second call returns an empty
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReadToEnd(object reader)
    {
      return ((System.IO.TextReader)reader).ReadToEnd();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DisposeObject(object disposable)
    {
      ((IDisposable)disposable).Dispose();
    }

    /// <summary>
    /// Only the cast to string happens here; GetResourceText does the lookup.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LoadResourceText(object resourceName)
    {
      return GetResourceText((string)resourceName);
    }

    #endregion

    #region Setting Ribbon Icon

    /// <summary>
    /// The icon getters hand back Resource properties as object; IconToBitmap casts to
    /// System.Drawing.Icon, so a property of another type fails there.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetDatabaseIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconDatabase1;
    }

    /// <summary>
    /// ToBitmap creates a new Bitmap on each call, which the caller owns and should dispose.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object IconToBitmap(object icon)
    {
      return ((System.Drawing.Icon)icon).ToBitmap();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetContactNewIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconContactNew1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetHistoryIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconHistory;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetGoToContactIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconGoToContact1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSendIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconSend1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetNewActivityIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconNewActivity1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLightningIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconLightning1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetArrowIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconArrow1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetContactFieldsIcon()
    {
      return global::MelriVia.OutlookAddin.Resource.iconContactFields1;
    }

    #endregion

    #region Enumeration and Binding

    /// <summary>
    /// Protocol: call MoveNext before each GetCurrent and stop when it returns false, because
    /// Current is undefined before the first MoveNext and after the last; value types arrive boxed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetEnumerator(object enumerable)
    {
      return ((System.Collections.IEnumerable)enumerable).GetEnumerator();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrent(object enumerator)
    {
      return ((System.Collections.IEnumerator)enumerator).Current;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool MoveNext(object enumerator)
    {
      return ((System.Collections.IEnumerator)enumerator).MoveNext();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
    {
      return Type.GetTypeFromHandle(handle);
    }

    /// <summary>
    /// Binder.Convert builds a runtime binder for a dynamic conversion to targetType; flags choose
    /// explicit or implicit conversion and context sets which members are accessible.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateConvertBinder(CSharpBinderFlags flags, Type targetType, Type context)
    {
      return Binder.Convert(flags, targetType, context);
    }

    /// <summary>
    /// The cast requires exactly List&lt;Guid&gt;; any other Guid collection throws, and an empty
    /// list gives 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetGuidCount(object guids)
    {
      return ((System.Collections.Generic.List<Guid>)guids).Count;
    }

    #endregion

    #region Mail and Appointment

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSmtpAddress(object mailItem)
    {
      return Act4Outlook.OutlookAddin.OutlookHelper.GetSMTPAddress((outlook.MailItem)mailItem);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSmtpAddressFromRecipient(object recipient)
    {
      return Act4Outlook.OutlookAddin.OutlookHelper.GetSMTPAddressFromRecipient((outlook.Recipient)recipient);
    }

    /// <summary>
    /// _AppointmentItem is the interface the Outlook appointment object implements; pairing with
    /// ToDateTimeOffset, a Local 14:00 in a UTC+02:00 zone becomes 14:00 +02:00, which is 12:00
    /// UTC.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetAppointmentStart(object appointment)
    {
      return ((outlook._AppointmentItem)appointment).Start;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityStartTime(object activity, DateTimeOffset startTime)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).StartTime = startTime;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetAppointmentEnd(object appointment)
    {
      return ((outlook._AppointmentItem)appointment).End;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityEndTime(object activity, DateTimeOffset endTime)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).EndTime = endTime;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityRegarding(object activity, object regarding)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).Regarding = (string)regarding;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsAllDayEvent(object appointment)
    {
      return ((outlook._AppointmentItem)appointment).AllDayEvent;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityTimeless(object activity, bool isTimeless)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).IsTimeless = isTimeless;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsReminderSet(object appointment)
    {
      return ((outlook._AppointmentItem)appointment).ReminderSet;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityAlarmed(object activity, bool isAlarmed)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).IsAlarmed = isAlarmed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetReminderMinutesBeforeStart(object appointment)
    {
      return ((outlook._AppointmentItem)appointment).ReminderMinutesBeforeStart;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityAlarmDuration(object activity, int alarmDuration)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).AlarmDuration = alarmDuration;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityTypeName(object activity, object activityType)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).ActivityType = (string)activityType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityDetails(object activity, object details)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).Details = (string)details;
    }

    /// <summary>
    /// ApiHelper and KapiHelper are separate types, so each proxy's cast accepts only its own
    /// helper even though the method name matches.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetApiCurrentUserContactName(object apiHelper)
    {
      return ((MelriVia.OutlookAddin.Classes.ApiHelper)apiHelper).GetonCurrentUserContactName();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityScheduleFor(object activity, object scheduleFor)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).ScheduleFor = (string)scheduleFor;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetKapiCurrentUserContactName(object kapiHelper)
    {
      return ((MelriVia.OutlookAddin.Classes.KapiHelper)kapiHelper).GetonCurrentUserContactName();
    }

    /// <summary>
    /// OlSensitivity has four values (normal, personal, private, confidential) while
    /// SetActivityPrivate takes a bool, so the caller folds them into one flag.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static outlook.OlSensitivity GetAppointmentSensitivity(object appointment)
    {
      return ((outlook._AppointmentItem)appointment).Sensitivity;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityPrivate(object activity, bool isPrivate)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).IsPrivate = isPrivate;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActivityLocation(object activity, object location)
    {
      ((MelriVia.Shared.ActivityApiObject)activity).Location = (string)location;
    }

    #endregion
  }
}
