using System;

namespace MelriVia.Shared
{
    /// <summary>
    /// An Entity object for display a item in a list of entities
    /// </summary>
    public class EntityListObject
    {
        /// <summary>
        /// ID is Guid.Empty until it is set, and Name is the text shown in the list.
        /// </summary>
        public Guid ID { get; set; }
        public string Name { get; set; }
    }
}
