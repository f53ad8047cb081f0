/*
 * Holds one contact's details as independent string properties with public getters and setters and
 * no validation, so any field may be null or empty.
 */
namespace Act4Outlook.Shared
{
    public class ContactFieldData
    {
        /// <summary>
        /// A const value is compiled into every assembly that references it, so changing this text
        /// requires rebuilding those callers.
        /// </summary>
        public const string OVERWRITE_ACT = "Overwrite";
        public const string OVERWRITE_ACT_IF_BLANK = "Keep";

        public string FullName { get; set; }


        public string Company { get; set; }


        public string IMAddress { get; set; }


        public string Department { get; set; }
        
        public string Website { get; set; }


        public string PrimaryPhone { get; set; }

        public string HomePhone { get; set; }

        public string FaxPhone { get; set; }

        public string OtherPhone { get; set; }

        public string MobilePhone { get; set; }


        /// <summary>
        /// The three email slots are separate numbered properties rather than a list, so code
        /// handling all addresses must read each one.
        /// </summary>
        public string Email1 { get; set; }


        public string Email2 { get; set; }


        public string Email3 { get; set; }

        /// <summary>
        /// Each address kind (Bus, Home, Mailing, Other) is split across street, city, province,
        /// postal code and country properties sharing that prefix.
        /// </summary>
        public string BusAddress { get; set; }

        public string HomeAddress { get; set; }

        public string MailingAddress { get; set; }

        public string OtherAddress { get; set; }

        public string BusCity { get; set; }

        public string HomeCity { get; set; }

        public string MailingCity { get; set; }

        public string OtherCity { get; set; }

        public string BusProvince { get; set; }

        public string HomeProvince { get; set; }

        public string MailingProvince { get; set; }

        public string OtherProvince { get; set; }

        public string BusPostalCode { get; set; }

        public string HomePostalCode { get; set; }

        public string MailingPostalCode { get; set; }

        public string OtherPostalCode { get; set; }

        public string BusCountry { get; set; }

        public string HomeCountry { get; set; }

        public string MailingCountry { get; set; }

        public string OtherCountry { get; set; }

        public string JobTitle { get; set; }
    }
}
