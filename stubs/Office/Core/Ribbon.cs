// Stands in for Office core (Microsoft.Office.Core): the ribbon interfaces an add-in and its host talk through.
// The add-in implements IRibbonExtensibility (GetCustomUI hands the ribbon XML for a ribbon id); the host implements
// IRibbonUI (handed to the XML's onLoad callback) and IRibbonControl (handed to each button callback).
namespace Microsoft.Office.Core
{
    /// <summary>Implemented by the add-in's ribbon class; the host asks it for the ribbon XML of each ribbon id.</summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>The loaded ribbon, implemented by the host: InvalidateControl makes it query a control's callbacks again.</summary>
    public interface IRibbonUI
    {
        void InvalidateControl(string ControlID);
    }

    /// <summary>The control a callback is made for, implemented by the host: its id, and the window context
    /// (the Explorer's Selection or the open Inspector).</summary>
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
    }
}
