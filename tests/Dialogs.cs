using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Enterprise.Tests
{
    /// <summary>Answers the modal dialogs (message boxes and forms shown with ShowDialog) that a test's action opens,
    /// so that no test waits for a person (an answer of None leaves that dialog open). Returns "caption: text" of each dialog answered.</summary>
    public static class Dialogs
    {
        /// <summary>Lets the test's (UI) thread handle its messages until done() holds or the seconds pass; says whether it held.</summary>
        public static bool PumpUntil(Func<bool> done, int seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return done();
        }

        public static List<string> Answer(DialogResult answer, Action action) => Answer(f => answer, action);

        public static List<string> Answer(Func<Form, DialogResult> answer, Action action)
        {
            var seen = new List<string>();
            var closing = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !closing.Contains(f)).ToList())
                {
                    var result = answer(form);
                    if (result == DialogResult.None) continue;
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                    seen.Add(form.Text + ": " + text);
                    MethodInvoker close = () => { form.DialogResult = result; form.Close(); };
                    // a dialog of another thread (a worker's message box) is closed on its own thread, once
                    if (form.InvokeRequired) { closing.Add(form); form.BeginInvoke(close); } else close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen;
        }
    }
}
