// Stand-in for Act! itself, the host's part for the 001 plug-in: it loads the plug-in assembly, creates the plug-in
// class (the one with OnActLogon and Commands), logs on (OnActLogon), shows the commands as a menu with their captions,
// and calls a command when it is chosen.
// Usage: ActHost.exe [--plugin PATH] [--command CAPTION]   (--command runs one command without a person)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ActHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string Arg(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
            string path = Path.GetFullPath(Arg("--plugin") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../Act4Mail/bin/Debug/Act4Mail.dll"));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => // the plug-in's own dependencies, from its folder, as Act! finds them
                File.Exists(Path.Combine(Path.GetDirectoryName(path), new AssemblyName(e.Name).Name + ".dll")) ? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(path), new AssemblyName(e.Name).Name + ".dll")) : null;
            var type = Assembly.LoadFrom(path).GetTypes().First(t => t.GetMethod("OnActLogon") != null && t.GetProperty("Commands") != null);
            object plugin = Activator.CreateInstance(type);
            type.GetMethod("OnActLogon").Invoke(plugin, null);
            var commands = (IDictionary<string, Action>)type.GetProperty("Commands").GetValue(plugin);
            string command = Arg("--command");
            if (command != null)
            {
                if (!commands.TryGetValue(command, out var action))
                {
                    Console.WriteLine("no command " + command + "; commands: " + string.Join(", ", commands.Keys));
                    return 1;
                }
                Console.WriteLine("running " + command);
                action();
                while (Application.OpenForms.Count > 0)
                    Application.Run(Application.OpenForms[0]);
                return 0;
            }
            var window = new Form { Text = "Act! (stand-in)", Width = 640, Height = 400 };
            var menu = new MenuStrip();
            var pluginMenu = new ToolStripMenuItem("LanraTro");
            foreach (var pair in commands)
                pluginMenu.DropDownItems.Add(pair.Key, null, (s, e) => pair.Value());
            menu.Items.Add(pluginMenu);
            window.MainMenuStrip = menu;
            window.Controls.Add(menu);
            Application.Run(window);
            return 0;
        }
    }
}
