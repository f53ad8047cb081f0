namespace MelriVia.OutlookAddin
{
    /// <summary>
    /// Manages access to global fields and properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class Globals
    {
        private Globals()
        {
        }

        private static ThisAddIn _thisAddIn;

        private static Microsoft.Office.Tools.Outlook.Factory _factory;

        #region Globals.ThisAddIn

        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return _thisAddIn;
            }
            set
            {
                _thisAddIn = value;
            }
        }

        #endregion
       

        #region Globals.Factory

        internal static Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get
            {
                return _factory;
            }
            set
            {
                _factory = value;
            }
        }
        #endregion
    }
}
