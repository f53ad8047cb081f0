/*
 * Adds a settable Birthday date to this partial class built on ContactFieldData.
 */
using System;

namespace Act4Outlook.Shared
{
    public partial class ContactFieldObject : ContactFieldData
    {
        #region Properties

        /// <summary>
        /// Holds DateTime.MinValue until something assigns it.
        /// </summary>
        public DateTime Birthday { get; set; }

        #endregion
    }
}
