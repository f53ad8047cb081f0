// Stands in for the VSTO runtime (Microsoft.Office.Tools.Outlook): the base class of an Outlook add-in and the
// Factory the runtime hands it. The host constructs the add-in with a Factory and an IServiceProvider that supplies
// the Outlook Application (GetHostItem asks it for the type), then drives it through the Run*/RequestRibbon methods
// in the order the VSTO runtime does: RunInitialize, RequestRibbon, RunStartup ... RunShutdown.
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools.Outlook
{
    /// <summary>What the runtime hands the add-in to build its runtime objects with.</summary>
    public class Factory
    {
        private RibbonFactory ribbonFactory;

        /// <summary>Creates the add-in's (empty) collection of custom task panes.</summary>
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object host, object container, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneCollection();
        }

        /// <summary>The one ribbon factory of this runtime.</summary>
        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory ?? (ribbonFactory = new RibbonFactory());
        }
    }

    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;
        private IRibbonExtensibility ribbon;
        private bool initializing;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>The cache of data members, if the host supplies one (an ICachedDataHost service); else null.</summary>
        protected ICachedDataHost DataHost => serviceProvider?.GetService(typeof(ICachedDataHost)) as ICachedDataHost;

        /// <summary>The host's object of the given type (for Outlook: the Application), from the service provider.</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            object item = serviceProvider?.GetService(type);
            if (item == null)
                throw new InvalidOperationException("The host supplied no " + type.Name + " (" + primaryCookie + ").");
            return (T)item;
        }

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }

        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

        /// <summary>The add-in's ribbon; none unless the add-in overrides this.</summary>
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject() => null;

        protected void BeginInit()
        {
            if (initializing) throw new InvalidOperationException("BeginInit was already called.");
            initializing = true;
        }

        protected void EndInit()
        {
            if (!initializing) throw new InvalidOperationException("EndInit without BeginInit.");
            initializing = false;
        }

        // ---- Host side: what the VSTO runtime does with the add-in ----

        /// <summary>Host: runs Initialize, then InitializeDataBindings.</summary>
        public void RunInitialize()
        {
            Initialize();
            InitializeDataBindings();
        }

        /// <summary>Host: asks the add-in for its ribbon (once; later calls return the same object).</summary>
        public IRibbonExtensibility RequestRibbon()
        {
            return ribbon ?? (ribbon = CreateRibbonExtensibilityObject());
        }

        /// <summary>Host: runs FinishInitialization, which raises Startup.</summary>
        public void RunStartup() => FinishInitialization();

        /// <summary>Host: runs OnShutdown, which raises Shutdown.</summary>
        public void RunShutdown() => OnShutdown();
    }
}
