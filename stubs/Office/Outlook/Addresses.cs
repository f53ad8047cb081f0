// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): people and addresses. An AddressEntry
// is an address of type "SMTP" or "EX" (Exchange: its Address is the Exchange name, its SMTP address comes from
// GetExchangeUser or PR_SMTP_ADDRESS). Recipients of an item are added by name or address and resolved against the
// mailbox's address book: the accounts, the contacts, and everyone the mailbox's mails come from or go to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class AddressEntry
    {
        private readonly string smtpAddress;

        internal AddressEntry(string name, string address, string type, string smtpAddress)
        {
            Name = name ?? "";
            Address = address ?? "";
            Type = type ?? "";
            this.smtpAddress = smtpAddress;
            PropertyAccessor = new PropertyAccessor(AddressBook.SmtpProperty(() => SmtpAddress));
        }

        internal string Name { get; }

        /// <summary>The SMTP address of this entry (for Exchange entries, the user's primary SMTP address).</summary>
        internal string SmtpAddress => IsExchange ? smtpAddress : Address;

        internal bool IsExchange => string.Equals(Type, "EX", StringComparison.OrdinalIgnoreCase);

        public string Address { get; }

        /// <summary>"SMTP" or "EX".</summary>
        public string Type { get; }

        public OlAddressEntryUserType AddressEntryUserType =>
            IsExchange ? OlAddressEntryUserType.olExchangeUserAddressEntry : OlAddressEntryUserType.olSmtpAddressEntry;

        /// <summary>The Exchange user behind an "EX" entry; null for other entries.</summary>
        public ExchangeUser GetExchangeUser() => IsExchange ? new ExchangeUser(smtpAddress) : null;

        /// <summary>Answers PR_SMTP_ADDRESS (by that name or its proptag).</summary>
        public PropertyAccessor PropertyAccessor { get; }
    }

    public class ExchangeUser
    {
        internal ExchangeUser(string primarySmtpAddress)
        {
            PrimarySmtpAddress = primarySmtpAddress;
        }

        public string PrimarySmtpAddress { get; }
    }

    public class Recipient
    {
        private readonly Recipients owner;

        internal Recipient(Recipients owner, AddressEntry entry, string name)
        {
            this.owner = owner;
            AddressEntry = entry;
            Name = entry?.Name ?? name ?? "";
            PropertyAccessor = new PropertyAccessor(AddressBook.SmtpProperty(() => entry?.SmtpAddress));
        }

        internal string Name { get; }

        /// <summary>Null until resolved (the name matched no one and is no e-mail address).</summary>
        public AddressEntry AddressEntry { get; }

        /// <summary>The address; "" until resolved.</summary>
        public string Address => AddressEntry?.Address ?? "";

        /// <summary>To 1, Cc 2, Bcc 3 for mails; OlMeetingRecipientType numbers for meetings.</summary>
        public int Type { get; set; } = 1;

        /// <summary>Answers PR_SMTP_ADDRESS (by that name or its proptag) for a resolved recipient.</summary>
        public PropertyAccessor PropertyAccessor { get; }

        /// <summary>Removes the recipient from its item.</summary>
        public void Delete() => owner?.Remove(this);
    }

    /// <summary>The recipients of an item.</summary>
    public class Recipients : IEnumerable
    {
        private readonly Application app;
        private readonly List<Recipient> list = new List<Recipient>();

        internal Recipients(Application app)
        {
            this.app = app;
        }

        public int Count
        {
            get { lock (list) return list.Count; }
        }

        /// <summary>Adds a recipient by name, address or "Name &lt;address&gt;", resolved against the address book.</summary>
        public Recipient Add(string Name)
        {
            var recipient = new Recipient(this, AddressBook.Resolve(app, Name), Name);
            lock (list) list.Add(recipient);
            return recipient;
        }

        internal Recipient Add(AddressEntry entry, int type)
        {
            var recipient = new Recipient(this, entry, entry.Name) { Type = type };
            lock (list) list.Add(recipient);
            return recipient;
        }

        /// <summary>True if every recipient is resolved.</summary>
        public bool ResolveAll()
        {
            lock (list) return list.All(r => r.AddressEntry != null);
        }

        internal void Remove(Recipient recipient)
        {
            lock (list) list.Remove(recipient);
        }

        public IEnumerator GetEnumerator()
        {
            lock (list) return list.ToArray().GetEnumerator();
        }
    }

    /// <summary>An e-mail account of the current user.</summary>
    public class Account
    {
        internal Account(string displayName, AddressEntry entry)
        {
            DisplayName = displayName;
            CurrentUser = new Recipient(null, entry, displayName);
        }

        public string DisplayName { get; }

        public string SmtpAddress => CurrentUser.AddressEntry.SmtpAddress;

        /// <summary>The user as a recipient (its AddressEntry is the account's address).</summary>
        public Recipient CurrentUser { get; }
    }

    public class Accounts : IEnumerable
    {
        internal readonly List<Account> List = new List<Account>();

        internal Accounts() { }

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    /// <summary>Name resolution over the mailbox (inside the stand-in).</summary>
    internal static class AddressBook
    {
        /// <summary>A derived-property function answering PR_SMTP_ADDRESS with the given address.</summary>
        internal static Func<string, object> SmtpProperty(Func<string> smtp) => name =>
            name.Equals("PR_SMTP_ADDRESS", StringComparison.OrdinalIgnoreCase) ||
            name.Equals("http://schemas.microsoft.com/mapi/proptag/0x39FE001E", StringComparison.OrdinalIgnoreCase)
                ? smtp() : null;

        /// <summary>The entry for a name, an address or "Name &lt;address&gt;"; null if it is none of the known
        /// people and no e-mail address.</summary>
        internal static AddressEntry Resolve(Application app, string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            text = text.Trim();
            string name = null, address = text;
            int lt = text.LastIndexOf('<');
            if (lt >= 0 && text.EndsWith(">"))
            {
                name = text.Substring(0, lt).Trim().Trim('"');
                address = text.Substring(lt + 1, text.Length - lt - 2).Trim();
            }

            // An Exchange user is preferred to a plain SMTP entry of the same person, as Exchange resolves.
            List<AddressEntry> matches = Known(app).Where(known => Same(known.Address, address) || Same(known.SmtpAddress, address)
                || (name == null && Same(known.Name, address))).ToList();
            AddressEntry match = matches.FirstOrDefault(e => e.IsExchange) ?? matches.FirstOrDefault();
            if (match != null)
                return match;
            if (address.Contains("@"))
                return new AddressEntry(string.IsNullOrEmpty(name) ? address : name, address, "SMTP", address);
            return null;
        }

        private static bool Same(string a, string b) => !string.IsNullOrEmpty(a) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private static IEnumerable<AddressEntry> Known(Application app)
        {
            foreach (Account account in app.Session.Accounts.List)
                yield return account.CurrentUser.AddressEntry;
            var items = app.Session.Store.DefaultFolders.SelectMany(f => f.Snapshot()).Concat(app.Incoming.ToArray());
            foreach (object item in items)
            {
                if (item is ContactItem contact)
                {
                    foreach (string email in new[] { contact.Email1Address, contact.Email2Address, contact.Email3Address })
                        if (!string.IsNullOrEmpty(email))
                            yield return new AddressEntry(contact.FullName, email, "SMTP", email);
                }
                if (item is MailItem mail && mail.Sender != null)
                    yield return mail.Sender;
                Recipients recipients = (item as MailItem)?.Recipients ?? (item as AppointmentItem)?.Recipients ?? (item as TaskItem)?.Recipients;
                if (recipients != null)
                    foreach (Recipient r in recipients)
                        if (r.AddressEntry != null)
                            yield return r.AddressEntry;
            }
        }
    }
}
