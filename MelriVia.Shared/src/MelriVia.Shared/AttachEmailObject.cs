using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriVia.Shared
{
    /// <summary>
    /// Used when attaching/importing emails from Outlook into Act!
    /// </summary>
    public class AttachEmailObject
    {
        /// <summary>
        /// Set to true if this is an incoming message
        /// </summary>
        public bool IsIncomingMessage { get; set; }

        /// <summary>
        /// What to set the history type to
        /// </summary>
        public string HistoryType { get; set; }

        /// <summary>
        /// This should be set to 'T' to create a tracking record for this email
        /// </summary>
        public string MailAsAttachment { get; set; }

        /// <summary>
        /// Provide a string for the filename of the mail item (MAIL.htm, MAIL.rtf, or MAIL.txt) - the content of this item will be put as the content of the attachment.
        /// This could be an intercepted MIME file, or created from a converter service
        /// If set to null, only the attachments provided in the ByteArray will be attached
        /// </summary>
        public string AttachmentFileName { get; set; }

        /// <summary>
        /// The time this item was sent. This should be set explicitely to UTC if this is a timed event
        /// </summary>
        public DateTimeOffset SentOn { get; set; }

        /// <summary>
        /// Set to the list of contact IDs to link this history item to
        /// </summary>
        public List<Guid> ContactIDList { get; set; }

        /// <summary>
        /// Set to the list of company IDs to link this history item to
        /// </summary>
        public List<Guid> CompanyIDList { get; set; }

        /// <summary>
        /// Set to the list of group IDs to link this history item to
        /// </summary>
        public List<Guid> GroupIDList { get; set; }

        /// <summary>
        /// Set to the list of company opp IDs to link this history item to
        /// </summary>
        public List<Guid> OppIDList { get; set; }

        /// <summary>
        /// Whether to make this history item private
        /// </summary>
        public bool Private { get; set; }

        /// <summary>
        /// Should we link this attachment to any companies that are related to the contacts provided above
        /// </summary>
        public bool LinkToRelatedCompanies { get; set; }

        /// <summary>
        /// Should we link this attachment to any opportunities that are related to the contacts provided above
        /// </summary>
        public bool LinkToRelatedOpps { get; set; }

        /// <summary>
        /// The details of the history item, typically set to the item's body in a text format
        /// </summary>
        public string HistoryDetails { get; set; }

        /// <summary>
        /// The subject, or what this history item is regarding
        /// </summary>
        public string HistoryRegarding { get; set; }

        /// <summary>
        /// Only the four link lists are created here. The string properties stay null, and SentOn
        /// stays default(DateTimeOffset), which is DateTimeOffset.MinValue at zero offset, unless
        /// they are set.
        /// </summary>
        public AttachEmailObject()
        {
            // Each list starts empty rather than null, so a caller can Add IDs without a null
            // check, and an empty list means no IDs of that kind were supplied.
            ContactIDList = new List<Guid>();
            CompanyIDList = new List<Guid>();
            GroupIDList = new List<Guid>();
            // The setters still accept null, so code that reads these lists after a reassignment
            // cannot assume they are non-null.
            OppIDList = new List<Guid>();
        }
    }
}
