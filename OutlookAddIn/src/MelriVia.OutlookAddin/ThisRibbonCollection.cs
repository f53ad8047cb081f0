/*
 * Exposes the add-in's ribbons per Outlook window: the constructor passes the ribbon factory to
 * the base collection, and each indexer asks the base for a collection of this same type scoped to
 * one window. Warning 1591, about missing XML documentation, is silenced for the whole file.
 */
#pragma warning disable 1591

namespace MelriVia.OutlookAddin
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : base(factory) { }
        
        /// <summary>
        /// Scopes the collection to an Inspector, the Outlook window that shows a single item.
        /// </summary>
        internal MelriVia.OutlookAddin.ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.GetRibbonContextCollection<MelriVia.OutlookAddin.ThisRibbonCollection>(inspector);
            }
        }
        
        /// <summary>
        /// Scopes the collection to an Explorer, the Outlook window that shows folder contents.
        /// </summary>
        internal MelriVia.OutlookAddin.ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.GetRibbonContextCollection<MelriVia.OutlookAddin.ThisRibbonCollection>(explorer);
            }
        }
    }
}

#pragma warning restore 1591
