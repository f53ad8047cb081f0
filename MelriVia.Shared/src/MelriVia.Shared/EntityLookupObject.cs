using System;
using System.Collections.Generic;

namespace MelriVia.Shared
{
    /// <summary>
    /// A passed in object with specific details to search for in the EntityLookupApi.
    /// </summary>
    public class EntityLookupObject
    {
        /// <summary>
        /// String representing how to filter the list of items.
        /// </summary>
        public string FilterText { get; set; }

        /// <summary>
        /// This holds the FieldNames that are values that can be used in the FilterText property above.
        /// </summary>
        public List<string> FieldNames { get; set; }

        /// <summary>
        /// FieldNames starts empty so names can be added directly, while FilterText stays null
        /// until it is set.
        /// </summary>
        public EntityLookupObject()
        {
            FieldNames = new List<string>();
        }
    }
}
