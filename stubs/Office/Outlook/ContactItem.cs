// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): a contact. A new one enters Contacts
// when first saved (the folder's Items raise ItemAdd). FullName, when not set, is the first and last name; text fields
// are "" when unset.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public class ContactItem : IOutlookItem
    {
        private readonly ItemState state;

        internal ContactItem(Application app)
        {
            state = new ItemState(app, "IPM.Contact", OlDefaultFolders.olFolderContacts);
            Birthday = ItemState.NoDate;
        }

        ItemState IOutlookItem.State => state;

        public string FullName
        {
            get { string name = state.Get(); return name.Length > 0 ? name : (FirstName + " " + LastName).Trim(); }
            set => state.Set(value);
        }

        public string FirstName { get => state.Get(); set => state.Set(value); }
        public string LastName { get => state.Get(); set => state.Set(value); }
        public string CompanyName { get => state.Get(); set => state.Set(value); }
        public string Department { get => state.Get(); set => state.Set(value); }
        public string JobTitle { get => state.Get(); set => state.Set(value); }
        public string WebPage { get => state.Get(); set => state.Set(value); }
        public string IMAddress { get => state.Get(); set => state.Set(value); }
        public DateTime Birthday { get; set; }

        public string Email1Address { get => state.Get(); set => state.Set(value); }
        public string Email2Address { get => state.Get(); set => state.Set(value); }
        public string Email3Address { get => state.Get(); set => state.Set(value); }

        public string BusinessTelephoneNumber { get => state.Get(); set => state.Set(value); }
        public string HomeTelephoneNumber { get => state.Get(); set => state.Set(value); }
        public string MobileTelephoneNumber { get => state.Get(); set => state.Set(value); }
        public string BusinessFaxNumber { get => state.Get(); set => state.Set(value); }
        public string OtherTelephoneNumber { get => state.Get(); set => state.Set(value); }

        public string BusinessAddressStreet { get => state.Get(); set => state.Set(value); }
        public string BusinessAddressCity { get => state.Get(); set => state.Set(value); }
        public string BusinessAddressState { get => state.Get(); set => state.Set(value); }
        public string BusinessAddressPostalCode { get => state.Get(); set => state.Set(value); }
        public string BusinessAddressCountry { get => state.Get(); set => state.Set(value); }

        public string HomeAddressStreet { get => state.Get(); set => state.Set(value); }
        public string HomeAddressCity { get => state.Get(); set => state.Set(value); }
        public string HomeAddressState { get => state.Get(); set => state.Set(value); }
        public string HomeAddressPostalCode { get => state.Get(); set => state.Set(value); }
        public string HomeAddressCountry { get => state.Get(); set => state.Set(value); }

        public string MailingAddressStreet { get => state.Get(); set => state.Set(value); }
        public string MailingAddressCity { get => state.Get(); set => state.Set(value); }
        public string MailingAddressState { get => state.Get(); set => state.Set(value); }
        public string MailingAddressPostalCode { get => state.Get(); set => state.Set(value); }
        public string MailingAddressCountry { get => state.Get(); set => state.Set(value); }

        public string OtherAddressStreet { get => state.Get(); set => state.Set(value); }
        public string OtherAddressCity { get => state.Get(); set => state.Set(value); }
        public string OtherAddressState { get => state.Get(); set => state.Set(value); }
        public string OtherAddressPostalCode { get => state.Get(); set => state.Set(value); }
        public string OtherAddressCountry { get => state.Get(); set => state.Set(value); }

        public bool ReminderSet { get; set; }

        public DateTime LastModificationTime => state.LastModificationTime;

        public UserProperties UserProperties => state.UserProperties;

        public void Save() => state.Save(this);

        public void Delete() => state.Delete(this);
    }
}
