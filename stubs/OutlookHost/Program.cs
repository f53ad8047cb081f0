// Stands in for Outlook itself (the host's part): loads the add-in assembly by path and creates its start class as the
// VSTO runtime does, asks it for its ribbon XML, calls the XML's callbacks by name, and runs scripted actions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Forms = System.Windows.Forms;

namespace OutlookHost
{
    internal static class Program
    {
        private const string Help = @"OutlookHost [--mailbox FILE] [--addin PATH] [actions...]
  --mailbox FILE  the mailbox JSON (default: sample-mailbox.json of stubs/OutlookHost)
  --addin PATH    the add-in assembly (default: OutlookAddIn/bin/Debug/MelriVia.OutlookAddin.dll of the repo)
Actions run in order, print what happens, then the host shuts the add-in down and exits (no window);
exit code 1 if a callback threw or an action failed. Without actions the window opens.
  --select N[,M]  select items N, M in the Explorer (numbers as listed: Inbox, Sent Items, Calendar, Contacts,
                  Tasks; 0 = none); re-evaluates the Explorer ribbon; clicks go to the Explorer (Context: Selection)
  --open N        open item N (a mail or appointment) in an Inspector (the first one loads the Read ribbon:
                  its onLoad); clicks go to the Read ribbon first (Context: the Inspector)
  --click ID      call the button's onAction (not if the button is hidden or disabled)
  --send N        send mail N (Application.ItemSend, then Sent Items' ItemAdd)
  --receive N     deliver item N of the file's ""incoming"" list (the folder's ItemAdd)
  --wait MS       let the add-in work for MS milliseconds (messages pumped)
The item list is printed at start and after --send / --receive.";

        [STAThread]
        private static int Main(string[] args)
        {
            string exeDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            string mailbox = Path.Combine(exeDir, "..", "..", "sample-mailbox.json");
            string addin = Path.Combine(exeDir, "..", "..", "..", "..", "OutlookAddIn", "bin", "Debug", "MelriVia.OutlookAddin.dll");
            var actions = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "-h" || a == "--help") { Console.WriteLine(Help); return 0; }
                if (i + 1 >= args.Length || !a.StartsWith("--")) { Console.Error.WriteLine("bad argument '" + a + "'\n" + Help); return 2; }
                string v = args[++i];
                if (a == "--mailbox") mailbox = v;
                else if (a == "--addin") addin = v;
                else if (new[] { "--select", "--open", "--click", "--send", "--receive", "--wait" }.Contains(a)) actions.Add(new KeyValuePair<string, string>(a, v));
                else { Console.Error.WriteLine("unknown option " + a + "\n" + Help); return 2; }
            }

            // Outlook has its UI thread and message loop before any add-in loads: WinForms' context is made here first,
            // so the add-in's workers and Invoke calls come back to this thread, not to the first thread that shows a window.
            // Mono's X11 input method filters the events of every thread's message loop; the add-in's start-up message box
            // (a worker thread's loop) drawn while this window was made crashed libX11's XFilterEvent now and then. No input method here.
            Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
            new Forms.Control().CreateControl();
            SynchronizationContext.SetSynchronizationContext(new Forms.WindowsFormsSynchronizationContext());
            var host = new Host();
            try
            {
                host.Start(Path.GetFullPath(mailbox), Path.GetFullPath(addin));
            }
            catch (System.Exception e)
            {
                Console.Error.WriteLine("start failed: " + Host.Describe(e));
                return 2;
            }

            if (actions.Count == 0)
            {
                host.Settle();
                Forms.Application.EnableVisualStyles();
                var window = new HostWindow(host);
                Forms.Application.Run(window);
            }
            else
            {
                host.PrintButtons();
                host.AnswerDialogs();
                host.Settle();
                foreach (var action in actions)
                {
                    host.Log(action.Key + " " + action.Value);
                    try { host.Run(action.Key, action.Value); host.Pump(0); }
                    catch (System.Exception e) { host.Error("  " + (e.TargetSite?.DeclaringType == typeof(Host) ? e.Message : Host.Describe(e))); }
                }
            }
            host.Stop();
            Environment.Exit(host.Errors > 0 ? 1 : 0);
            return 0;
        }
    }

    /// <summary>A button of the ribbon XML, with what its getters returned last.</summary>
    internal sealed class RibbonButton
    {
        public string RibbonId, Id, LabelText, GetLabel, GetImage, GetVisible, GetEnabled, OnAction, VisibleText, EnabledText;
        public string Label;
        public Image Image;
        public bool Visible, Enabled;
        public bool Explorer => RibbonId == Host.ExplorerRibbon;
    }

    internal sealed class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context) { Id = id; Context = context; }
        public string Id { get; }
        public object Context { get; }
    }

    /// <summary>Outlook's part: the mailbox, the add-in, its ribbon and the callbacks.</summary>
    internal sealed class Host : IRibbonUI, IServiceProvider
    {
        public const string ExplorerRibbon = "Microsoft.Outlook.Explorer", ReadRibbon = "Microsoft.Outlook.Mail.Read";
        private readonly Thread mainThread = Thread.CurrentThread;
        private readonly ConcurrentQueue<string> pending = new ConcurrentQueue<string>();
        private readonly Dictionary<string, string> onLoad = new Dictionary<string, string>();
        private readonly HashSet<string> loaded = new HashSet<string>();
        private List<object> incoming;
        private object ribbon;

        public Application App;
        public OutlookAddInBase AddIn;
        public readonly List<RibbonButton> Buttons = new List<RibbonButton>();
        public bool InspectorActive;
        public int Errors;
        public Action<string> Output;
        public readonly System.Text.StringBuilder History = new System.Text.StringBuilder();
        public Action<RibbonButton> Changed;

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(App) ? App : null;

        public void Log(string text)
        {
            Console.WriteLine(text);
            History.AppendLine(text);
            Output?.Invoke(text);
        }

        public void Error(string text)
        {
            Errors++;
            Log(text);
        }

        public static string Describe(System.Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace;
        }

        public void Start(string mailboxPath, string addinPath)
        {
            App = Application.LoadMailbox(mailboxPath);
            incoming = App.Incoming.ToList();
            Log("mailbox " + mailboxPath);
            PrintItems();

            string addinDir = Path.GetDirectoryName(addinPath);
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(addinDir, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly assembly = Assembly.LoadFrom(addinPath);
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type addinType = types.Where(t => typeof(OutlookAddInBase).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => t.IsDefined(typeof(StartupObjectAttribute), false) ? 0 : t.Name == "ThisAddIn" ? 1 : 2)
                .FirstOrDefault(t => t.IsDefined(typeof(StartupObjectAttribute), false) || t.Name == "ThisAddIn")
                ?? throw new InvalidOperationException(addinPath + " has no OutlookAddInBase class marked [StartupObject] or named ThisAddIn.");
            Log("add-in " + addinType.FullName + " from " + addinPath);

            AddIn = (OutlookAddInBase)Activator.CreateInstance(addinType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { new Factory(), this }, null);
            AddIn.RunInitialize();
            ribbon = AddIn.RequestRibbon();
            AddIn.RunStartup();
            Log("started");
            if (ribbon == null) { Log("the add-in has no ribbon"); return; }

            foreach (string ribbonId in new[] { ExplorerRibbon, ReadRibbon })
            {
                string xml = ((IRibbonExtensibility)ribbon).GetCustomUI(ribbonId);
                Log("GetCustomUI " + ribbonId + ": " + (string.IsNullOrEmpty(xml) ? "no XML" : xml.Length + " chars"));
                if (!string.IsNullOrEmpty(xml)) Parse(ribbonId, XDocument.Parse(xml));
            }
            Load(ExplorerRibbon);
        }

        public void Stop()
        {
            try { AddIn?.RunShutdown(); Log("shut down"); }
            catch (System.Exception e) { Error("shutdown: " + Describe(e)); }
        }

        private void Parse(string ribbonId, XDocument doc)
        {
            onLoad[ribbonId] = (string)doc.Root.Attribute("onLoad");
            foreach (XElement e in doc.Descendants().Where(e => (e.Name.LocalName == "button" || e.Name.LocalName == "toggleButton") && e.Attribute("id") != null))
            {
                string Attr(string name) => (string)e.Attribute(name);
                Buttons.Add(new RibbonButton
                {
                    RibbonId = ribbonId, Id = Attr("id"), LabelText = Attr("label"), GetLabel = Attr("getLabel"), GetImage = Attr("getImage"),
                    GetVisible = Attr("getVisible"), GetEnabled = Attr("getEnabled"), OnAction = Attr("onAction"),
                    VisibleText = Attr("visible"), EnabledText = Attr("enabled"),
                });
            }
            Log("  " + Buttons.Count(b => b.RibbonId == ribbonId) + " buttons, onLoad " + (onLoad[ribbonId] ?? "none"));
        }

        /// <summary>Loads a ribbon once: its onLoad callback, then its buttons' getters.</summary>
        private void Load(string ribbonId)
        {
            if (!onLoad.ContainsKey(ribbonId) || !loaded.Add(ribbonId)) return;
            if (onLoad[ribbonId] != null) Call(onLoad[ribbonId], this);
            foreach (RibbonButton b in Buttons.Where(b => b.RibbonId == ribbonId)) Evaluate(b);
        }

        public object Context(RibbonButton b) => b.Explorer ? (object)App.ActiveExplorer().Selection : App.ActiveInspector();

        public void Evaluate(RibbonButton b)
        {
            if (!loaded.Contains(b.RibbonId)) { b.Visible = false; return; }
            IRibbonControl control = new RibbonControl(b.Id, Context(b));
            b.Label = b.GetLabel != null ? Call(b.GetLabel, control) as string : b.LabelText ?? b.Id;
            b.Image = b.GetImage != null ? Call(b.GetImage, control) as Image : null;
            b.Visible = b.GetVisible != null ? Call(b.GetVisible, control) as bool? ?? false : b.VisibleText != "false";
            b.Enabled = b.GetEnabled != null ? Call(b.GetEnabled, control) as bool? ?? false : b.EnabledText != "false";
            Changed?.Invoke(b);
        }

        /// <summary>Calls a ribbon callback by name (a public method of the ribbon object), as Office does.</summary>
        public object Call(string name, params object[] args)
        {
            MethodInfo method = ribbon.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length
                    && m.GetParameters().Zip(args, (p, a) => p.ParameterType.IsInstanceOfType(a) || a == null).All(ok => ok));
            if (method == null) { Error("  callback " + name + " not found on " + ribbon.GetType().FullName); return null; }
            try { return method.Invoke(ribbon, args); }
            catch (System.Exception e) { Error("  " + name + " threw " + Describe(e)); return null; }
        }

        public List<object> Incoming() => incoming;

        /// <summary>Scripted runs: every modal dialog (message box or form) the add-in opens is printed and closed with OK
        /// (a Yes/No question with Yes).</summary>
        public void AnswerDialogs()
        {
            var answered = new HashSet<Forms.Form>();
            var timer = new Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Forms.Form f in Forms.Application.OpenForms.Cast<Forms.Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                {
                    object text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) ?? f.GetType().FullName;
                    object buttons = f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                    Forms.DialogResult answer = buttons is Forms.MessageBoxButtons b && (b == Forms.MessageBoxButtons.YesNo || b == Forms.MessageBoxButtons.YesNoCancel)
                        ? Forms.DialogResult.Yes : Forms.DialogResult.OK;
                    Log("  dialog '" + f.Text + "': " + text + " (answered " + answer + ")");
                    Forms.MethodInvoker close = () => { f.DialogResult = answer; f.Close(); };
                    if (f.InvokeRequired) f.BeginInvoke(close); else close();
                }
            };
            timer.Start();
        }

        public void Click(RibbonButton b)
        {
            object context = Context(b);
            Log("  " + b.OnAction + "(Id=" + b.Id + ", Context=" + Show(context) + ")");
            if (b.OnAction == null) Log("  the button has no onAction");
            else if (!b.Visible || !b.Enabled) Log("  the button is " + (b.Visible ? "disabled" : "hidden") + ": not clicked");
            else Call(b.OnAction, new RibbonControl(b.Id, context));
        }

        private string Show(object context) =>
            context is Selection s ? "Selection[" + s.Count + "]" : context is Inspector i ? "Inspector(" + Title(i.CurrentItem) + ")" : "null";

        void IRibbonUI.InvalidateControl(string ControlID)
        {
            if (Thread.CurrentThread != mainThread) { pending.Enqueue(ControlID); return; }
            Log("  InvalidateControl " + ControlID);
            foreach (RibbonButton b in Buttons.Where(b => b.Id == ControlID)) Evaluate(b);
        }

        /// <summary>Runs what other threads asked of the ribbon and pumps window messages for ms milliseconds.</summary>
        public void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                if (Environment.GetEnvironmentVariable("DISPLAY") != null || Type.GetType("Mono.Runtime") == null) Forms.Application.DoEvents();
                while (pending.TryDequeue(out string id)) ((IRibbonUI)this).InvalidateControl(id);
                if (ms > 0) Thread.Sleep(20);
            } while (DateTime.Now < end);
        }

        /// <summary>Outlook shows an add-in's start-up messages before its window: the host draws nothing until no window has been
        /// open for a second (the add-in's start-up message, shown from its worker thread, answered). Under Mono two threads
        /// drawing at once (text, X11 input) crashed now and then.</summary>
        public void Settle()
        {
            DateTime quiet = DateTime.Now.AddSeconds(1);
            while (DateTime.Now < quiet)
            {
                if (Forms.Application.OpenForms.Count > 0) quiet = DateTime.Now.AddSeconds(1);
                Pump(50);
            }
        }

        public List<object> Items() => new[] { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderSentMail,
            OlDefaultFolders.olFolderCalendar, OlDefaultFolders.olFolderContacts, OlDefaultFolders.olFolderTasks }
            .SelectMany(f => App.Session.GetDefaultFolder(f).Items.Cast<object>()).ToList();

        public string FolderOf(object item) => new[] { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderSentMail,
            OlDefaultFolders.olFolderCalendar, OlDefaultFolders.olFolderContacts, OlDefaultFolders.olFolderTasks }
            .Select(f => App.Session.GetDefaultFolder(f)).First(f => f.Items.Cast<object>().Contains(item)).Name;

        public static string Title(object item) => item == null ? "" : Field(item, "Subject") ?? Field(item, "FullName") ?? "";

        public static string Field(object item, string name) => item.GetType().GetProperty(name)?.GetValue(item)?.ToString();

        public string Describe(object item) => item.GetType().Name.Replace("Item", "") + " '" + Title(item) + "'"
            + (item is MailItem m ? m.Sender == null ? " (no sender)" : " from " + m.SenderName + " <" + m.SenderEmailAddress + ">" : "")
            + (item is ContactItem c ? " <" + c.Email1Address + ">" : "") + (item is AppointmentItem a ? " at " + a.Start : "");

        public void PrintItems()
        {
            var selected = App.ActiveExplorer().Selection.Cast<object>().ToList();
            int n = 0;
            foreach (object item in Items())
                Log((selected.Contains(item) ? "* " : "  ") + ++n + " " + FolderOf(item) + ": " + Describe(item));
            for (int i = 0; i < incoming.Count; i++)
                Log("  incoming " + (i + 1) + (App.Incoming.Contains(incoming[i]) ? ": " : " (delivered): ") + Describe(incoming[i]));
        }

        public void PrintButtons()
        {
            foreach (RibbonButton b in Buttons)
                Log("  [" + (b.Explorer ? "Explorer" : "Read") + "] " + b.Id + " '" + b.Label + "' "
                    + (b.Visible ? "visible" : "hidden") + " " + (b.Enabled ? "enabled" : "disabled")
                    + (b.Image != null ? " image " + b.Image.Width + "x" + b.Image.Height : "") + " onAction=" + b.OnAction);
        }

        public object Item(string n)
        {
            List<object> items = Items();
            int i = int.Parse(n);
            if (i < 1 || i > items.Count) throw new ArgumentException("there is no item " + n + " (1.." + items.Count + ")");
            return items[i - 1];
        }

        public void Select(params object[] items)
        {
            App.ActiveExplorer().SetSelection(items);
            InspectorActive = false;
            foreach (RibbonButton b in Buttons.Where(b => b.Explorer)) Evaluate(b);
        }

        public void Open(object item)
        {
            MethodInfo display = item.GetType().GetMethod("Display")
                ?? throw new InvalidOperationException("a " + item.GetType().Name + " can't be opened here");
            display.Invoke(item, new object[] { null });
            InspectorActive = true;
            Load(ReadRibbon);
            foreach (RibbonButton b in Buttons.Where(b => !b.Explorer)) Evaluate(b);
        }

        public void Receive(object item)
        {
            App.Receive(item);
            Log("  received into " + FolderOf(item) + ": " + Describe(item));
        }

        public void Send(MailItem mail)
        {
            mail.Send();
            Log("  sent: " + Describe(mail));
        }

        public void Run(string action, string value)
        {
            switch (action)
            {
                case "--select":
                    Select(value == "0" ? new object[0] : value.Split(',').Select(n => Item(n.Trim())).ToArray());
                    PrintButtons();
                    break;
                case "--open":
                    Open(Item(value));
                    PrintButtons();
                    break;
                case "--click":
                    RibbonButton button = Buttons.Where(b => b.Id == value).OrderBy(b => b.Explorer == InspectorActive ? 1 : 0).FirstOrDefault()
                        ?? throw new ArgumentException("there is no button '" + value + "'");
                    Click(button);
                    foreach (Forms.Form f in Forms.Application.OpenForms) Log("  open form " + f.GetType().FullName + " '" + f.Text + "'");
                    break;
                case "--send":
                    Send(Item(value) as MailItem ?? throw new ArgumentException("item " + value + " is not a mail"));
                    PrintItems();
                    break;
                case "--receive":
                    int i = int.Parse(value);
                    if (i < 1 || i > incoming.Count) throw new ArgumentException("there is no incoming item " + value);
                    Receive(incoming[i - 1]);
                    PrintItems();
                    break;
                case "--wait":
                    Pump(int.Parse(value));
                    break;
            }
        }
    }
}
