using System.Collections.Generic;

namespace MelriVia.Shared
{
    /// <summary>
    /// When passed into the EmailLookupApi, will search Act's contacts (and optonally Users) and return a list of any matches with the provided email(s)
    /// </summary>
    public class EmailLookupObject
    {
        /// <summary>
        /// A list of emails to lookup contacts for
        /// </summary>
        public List<string> EmailList { get; set; }

        /// <summary>
        /// Should we search for a user with the provided email as well?
        /// </summary>
        public bool IncludeUsers { get; set; }

        /// <summary>
        /// EmailList starts empty so addresses can be added directly. IncludeUsers stays false
        /// unless it is set.
        /// </summary>
        public EmailLookupObject()
        {
            EmailList = new List<string>();
        }
    }
}
