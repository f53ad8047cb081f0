using System.CodeDom.Compiler;
using System.Diagnostics;
using Microsoft.Office.Tools.Outlook;

namespace MelriVia.OutlookAddin
{
    /// <summary>
    /// Provides access to the Globals singleton instance.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class Globals
    {
        private static ThisAddIn thisAddIn;
        private static Microsoft.Office.Tools.Outlook.Factory factory;
        private static ThisRibbonCollection ribbons;

        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return thisAddIn;
            }
            set
            {
                if ((thisAddIn == null))
                {
                    thisAddIn = value;
                    return;
                }
                throw new System.NotSupportedException();
            }
        }

        internal static Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get
            {
                return factory;
            }
            set
            {
                if ((factory == null))
                {
                    factory = value;
                    return;
                }
                throw new System.NotSupportedException();
            }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if ((ribbons == null))
                {
                    ribbons = new ThisRibbonCollection(factory.GetRibbonFactory());
                }
                return ribbons;
            }
        }
    }
}
