using System;
using System.Collections.Generic;

namespace MelriVia.Shared
{
    /// <summary>
    /// Represents an Entity (Contact or Company currently) in the EntityApi
    /// </summary>
    public class EntityObject
    {
        public Guid ID { get; set; }

        public List<EntityField> Fields { get; set; }

        /// <summary>
        /// Fields starts empty rather than null, so fields can be appended directly.
        /// </summary>
        public EntityObject()
        {
            Fields = new List<EntityField>();
        }
    }
}
