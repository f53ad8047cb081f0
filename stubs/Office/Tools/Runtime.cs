// Stands in for the VSTO runtime (Microsoft.VisualStudio.Tools.Applications.Runtime): the attribute that marks the
// add-in's start class, and the data cache the generated code consults. Outlook add-ins keep no cached data in a
// document, so a host supplies no cache unless it wants one (then DataHost is its ICachedDataHost service).
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>Marks the class the runtime creates first; the number orders several start objects.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int order)
        {
            Order = order;
        }

        internal int Order { get; }
    }

    /// <summary>A cache of the add-in's data members, supplied by the host as a service.</summary>
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object component);
        void StartCaching(object component, string memberName);
        void StopCaching(object component, string memberName);
        bool IsCached(object component, string memberName);
        bool NeedsFill(object component, string memberName);
    }
}
