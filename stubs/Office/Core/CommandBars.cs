// Stands in for Office core (Microsoft.Office.Core): the old CommandBars toolbars of an Outlook window.
// A window's CommandBars holds named bars ("Standard"); a bar keeps the buttons added to it; a button keeps
// its caption, style and face (the picture pasted from the clipboard). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Office.Core
{
    public enum MsoControlType
    {
        msoControlButton = 1
    }

    public enum MsoButtonStyle
    {
        msoButtonIconAndCaption = 3
    }

    /// <summary>The bars of one window, looked up by name.</summary>
    public class CommandBars
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        internal CommandBars(params string[] names)
        {
            foreach (string name in names)
                bars.Add(new CommandBar(name));
        }

        public CommandBar this[object Index]
        {
            get
            {
                string name = Convert.ToString(Index);
                foreach (CommandBar bar in bars)
                    if (string.Equals(bar.Name, name, StringComparison.OrdinalIgnoreCase))
                        return bar;
                throw new ArgumentException("There is no command bar named '" + name + "'.", nameof(Index));
            }
        }
    }

    public class CommandBar
    {
        internal CommandBar(string name)
        {
            Name = name;
            Controls = new CommandBarControls();
        }

        internal string Name { get; }
        public bool Visible { get; set; }
        public CommandBarControls Controls { get; }
    }

    /// <summary>The buttons on a bar, in order.</summary>
    public class CommandBarControls
    {
        internal readonly List<CommandBarButton> Buttons = new List<CommandBarButton>();

        /// <summary>Adds a button: at position Before (1-based) if given, else last.</summary>
        public CommandBarButton Add(MsoControlType Type, object Id, object Parameter, object Before, object Temporary)
        {
            var button = new CommandBarButton();
            if (Before is int pos && pos >= 1 && pos <= Buttons.Count)
                Buttons.Insert(pos - 1, button);
            else
                Buttons.Add(button);
            return button;
        }
    }

    public class CommandBarButton
    {
        internal CommandBarButton() { }

        public string Caption { get; set; }
        public MsoButtonStyle Style { get; set; }

        /// <summary>The button's picture, set by PasteFace.</summary>
        internal Image Face { get; private set; }

        /// <summary>Takes the picture on the clipboard as the button's face (none if the clipboard holds no picture).</summary>
        public void PasteFace()
        {
            Face = System.Windows.Forms.Clipboard.ContainsImage() ? System.Windows.Forms.Clipboard.GetImage() : null;
        }
    }
}
