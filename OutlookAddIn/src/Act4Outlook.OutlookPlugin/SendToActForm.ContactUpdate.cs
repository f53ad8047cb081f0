/*
 * Pushes values from one mapped form record onto one or more CRM contacts and saves each contact.
 * UpdateContact converts the field map to internal names and fetches the contact field definitions
 * once. For every contact it then copies the first selected company onto it, writes each mapped
 * value through WriteValueToContact, and calls the API update. WriteValueToContactK is a
 * dictionary-based variant that stores a value under the upper-cased alias of a field definition,
 * wrapping phone values as serialized phone-number objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using Act4Outlook.Shared;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using MelriVia.Shared;
using MelriVia.Log;
using MelriVia.OutlookAddin.Classes;
using Newtonsoft.Json;
using Task = System.Threading.Tasks.Task;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateContact(List<Contact> lstContact, ContactFieldMap contactMap, ContactFieldObject contactData, UpdateType updateType, List<Company> Company, List<Group> GroupList, List<Opportunity> OppList)
        {
            // The map is converted so that its entries can be matched against each field
            // definition's InternalName in the lookups below.
            var fieldMap = ToInternalNames(contactMap);
            // The update mode is kept in the form-wide field rather than passed to the write
            // calls.
            _updateType = updateType;
            // The definitions are fetched once and reused for every contact. Each lookup below
            // uses FirstOrDefault, so a map entry that matches no definition passes null to
            // WriteValueToContact.
            var Fields = ApiHelper.Instance.GetContactFields();
            foreach (var contact in lstContact)
            {
                _logger.Log("The lstContact lstnodes.Attributes: " + contact);
                // Only the first company in the list is used. A null or empty list leaves the
                // contact's existing company in place.
                if (Company != null && Company.Count > 0)
                {
                    contact.Company = Company[0].Name;
                    contact.CompanyID = Company[0].ID.ToString();
                }
                // The FullName entry is forced to the literal internal name "FullName", whatever
                // the map held, so the name lookup always targets that field.
                fieldMap.FullName = "FullName";
                // contactData is overwritten with each contact's own name and company, so these
                // two values come from the contact rather than the form input. The company
                // includes any value set just above. After the loop, contactData holds the last
                // contact's values.
                contactData.FullName = contact.FullName;
                contactData.Company = contact.Company;
                WriteValueToContact(contact, contactData.FullName, Fields.FirstOrDefault(f => f.InternalName == fieldMap.FullName));
                // ToShortDateString formats the birthday with the current culture's short date
                // pattern, so the written text depends on the machine's regional settings.
                WriteValueToContact(contact, contactData.Birthday.ToShortDateString(), Fields.FirstOrDefault(f => f.InternalName == fieldMap.Birthday));
                WriteValueToContact(contact, contactData.BusAddress,  Fields.FirstOrDefault(f => f.InternalName == fieldMap.BusAddress));
                WriteValueToContact(contact, contactData.BusCity,     Fields.FirstOrDefault(f => f.InternalName == fieldMap.BusCity));
                WriteValueToContact(contact, contactData.BusCountry,  Fields.FirstOrDefault(f => f.InternalName == fieldMap.BusCountry));
                WriteValueToContact(contact, contactData.BusPostalCode, Fields.FirstOrDefault(f => f.InternalName == fieldMap.BusPostalCode));
                WriteValueToContact(contact, contactData.BusProvince, Fields.FirstOrDefault(f => f.InternalName == fieldMap.BusProvince));
                WriteValueToContact(contact, contactData.Company,     Fields.FirstOrDefault(f => f.InternalName == fieldMap.Company));
                WriteValueToContact(contact, contactData.Department,  Fields.FirstOrDefault(f => f.InternalName == fieldMap.Department));
                WriteValueToContact(contact, contactData.Email1,      Fields.FirstOrDefault(f => f.InternalName == fieldMap.Email1));
                WriteValueToContact(contact, contactData.Email2,      Fields.FirstOrDefault(f => f.InternalName == fieldMap.Email2));
                WriteValueToContact(contact, contactData.Email3,      Fields.FirstOrDefault(f => f.InternalName == fieldMap.Email3));
                WriteValueToContact(contact, contactData.FaxPhone,    Fields.FirstOrDefault(f => f.InternalName == fieldMap.FaxPhone));
                WriteValueToContact(contact, contactData.HomeAddress, Fields.FirstOrDefault(f => f.InternalName == fieldMap.HomeAddress));
                WriteValueToContact(contact, contactData.HomeCity,    Fields.FirstOrDefault(f => f.InternalName == fieldMap.HomeCity));
                WriteValueToContact(contact, contactData.HomeCountry, Fields.FirstOrDefault(f => f.InternalName == fieldMap.HomeCountry));
                WriteValueToContact(contact, contactData.HomePhone,   Fields.FirstOrDefault(f => f.InternalName == fieldMap.HomePhone));
                WriteValueToContact(contact, contactData.HomePostalCode, Fields.FirstOrDefault(f => f.InternalName == fieldMap.HomePostalCode));
                WriteValueToContact(contact, contactData.HomeProvince, Fields.FirstOrDefault(f => f.InternalName == fieldMap.HomeProvince));
                WriteValueToContact(contact, contactData.IMAddress,     Fields.FirstOrDefault(f => f.InternalName == fieldMap.IMAddress));
                WriteValueToContact(contact, contactData.MailingAddress, Fields.FirstOrDefault(f => f.InternalName == fieldMap.MailingAddress));
                WriteValueToContact(contact, contactData.MailingCity,   Fields.FirstOrDefault(f => f.InternalName == fieldMap.MailingCity));
                WriteValueToContact(contact, contactData.MailingCountry, Fields.FirstOrDefault(f => f.InternalName == fieldMap.MailingCountry));
                WriteValueToContact(contact, contactData.MailingPostalCode, Fields.FirstOrDefault(f => f.InternalName == fieldMap.MailingPostalCode));
                WriteValueToContact(contact, contactData.MailingProvince, Fields.FirstOrDefault(f => f.InternalName == fieldMap.MailingProvince));
                WriteValueToContact(contact, contactData.MobilePhone, Fields.FirstOrDefault(f => f.InternalName == fieldMap.MobilePhone));
                WriteValueToContact(contact, contactData.OtherAddress, Fields.FirstOrDefault(f => f.InternalName == fieldMap.OtherAddress));
                WriteValueToContact(contact, contactData.OtherCity,    Fields.FirstOrDefault(f => f.InternalName == fieldMap.OtherCity));
                WriteValueToContact(contact, contactData.OtherCountry, Fields.FirstOrDefault(f => f.InternalName == fieldMap.OtherCountry));
                WriteValueToContact(contact, contactData.OtherPhone,   Fields.FirstOrDefault(f => f.InternalName == fieldMap.OtherPhone));
                WriteValueToContact(contact, contactData.OtherPostalCode, Fields.FirstOrDefault(f => f.InternalName == fieldMap.OtherPostalCode));
                WriteValueToContact(contact, contactData.OtherProvince, Fields.FirstOrDefault(f => f.InternalName == fieldMap.OtherProvince));
                WriteValueToContact(contact, contactData.PrimaryPhone, Fields.FirstOrDefault(f => f.InternalName == fieldMap.PrimaryPhone));
                WriteValueToContact(contact, contactData.Website, Fields.FirstOrDefault(f => f.InternalName == fieldMap.Website));
                WriteValueToContact(contact, contactData.Department, Fields.FirstOrDefault(f => f.InternalName == fieldMap.Department));
                WriteValueToContact(contact, contactData.JobTitle, Fields.FirstOrDefault(f => f.InternalName == fieldMap.JobTitle));
                // Each contact is saved on its own, after all of its fields have been written.
                _api.UpdateContact(contact);
            }
            
        }

        /// <summary>
        /// Upserts one value into a field dictionary keyed by the upper-cased alias of the given
        /// definition. The call is skipped when the definition or its alias is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteValueToContactK(
            Dictionary<string, object> fields,
            string fieldValue, KAPI.Classes.Fields.DBField f)
        {
            // A null definition gives a null alias, so the early return on the next line also
            // guards the f.FieldType access below it.
            var alias = f?.Alias;
            if (string.IsNullOrEmpty(alias)) return;
            if (f.FieldType == AWAI.Framework.Classes.FieldType.Phone && !string.IsNullOrEmpty(fieldValue))
            {
                // A non-empty phone value becomes a JSON string of a PhoneNumber with both numbers
                // set to the same text. For example, "555-0100" is stored as a serialized object
                // whose FormattedNumber and RawNumber are both "555-0100". Empty phone values pass
                // through unchanged.
                fieldValue = JsonConvert.SerializeObject(new AWAI.Framework.Classes.KAPI.Phones.PhoneNumber()
                    { FormattedNumber = fieldValue, RawNumber = fieldValue});
            }

            // Keys are upper-cased, so aliases that differ only in case, such as "Mobile" and
            // "MOBILE", share one entry and the later write replaces the earlier one.
            if (fields.ContainsKey(alias.ToUpper()))
            {
                fields[alias.ToUpper()] = fieldValue;
            }
            else
            {
                fields.Add(alias.ToUpper(), fieldValue);
            }
        }
    }
}
