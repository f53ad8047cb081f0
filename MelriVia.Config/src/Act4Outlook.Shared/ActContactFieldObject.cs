using System;

namespace Act4Outlook.Shared
{
    /// <summary>
    /// Contact Field Object
    /// </summary>
    public class ActContactFieldObject: ContactFieldData
    {
        #region Props...

        /// <summary>
        /// Gets or sets Birthday
        /// </summary>
        public DateTime Birthday { get; set; }

        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public Guid ID { get; set; }

        #endregion
    }
}
