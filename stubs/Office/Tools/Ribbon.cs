// Stands in for the VSTO runtime (Microsoft.Office.Tools.Ribbon): the runtime's ribbon factory and the base of the
// add-in's generated ribbon collection. A collection can be narrowed to one window (Inspector or Explorer):
// GetRibbonContextCollection gives the collection for that window, the same one each time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>The runtime's ribbon factory (Factory.GetRibbonFactory); ribbon collections are built with it. The add-in
    /// has no designer ribbons (its ribbon is XML), so nothing else is made through it.</summary>
    public class RibbonFactory
    {
        internal RibbonFactory() { }
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        private readonly Dictionary<object, RibbonCollectionBase> perContext = new Dictionary<object, RibbonCollectionBase>();

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        /// <summary>The collection of ribbons shown in the given window, created on first use.</summary>
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            lock (perContext)
            {
                if (!perContext.TryGetValue(context, out RibbonCollectionBase collection))
                {
                    collection = (RibbonCollectionBase)Activator.CreateInstance(typeof(T),
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { factory }, null);
                    perContext[context] = collection;
                }
                return (T)collection;
            }
        }
    }
}
