/*
 * Sends one set of contact values to every contact ID in a list through the _kapi client, building
 * a field-name-to-value dictionary for each contact and pushing it as an update. Most values come
 * from contactData and are matched, through the names in contactMap, against entries in
 * _kapiFields. A few keys are set directly: the first linked company and the sales person full
 * name. In OverwriteIfBlank mode, the stored contact is read first, and any key that already holds
 * a value is dropped, so only blank stored fields are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Act4Outlook.Shared;
using MelriVia.OutlookAddin.Classes;
using AWAI.Framework.Classes.KAPI;
using MelriVia.Shared;


namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        /// <summary>
        /// The attribute keeps the JIT from inlining this method into its callers. Every ID in
        /// lstContact receives values built from the same contactData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateContactK(List<Guid> lstContact, ContactFieldMap contactMap, ContactFieldObject contactData, UpdateType updateType, List<MutableEntityExtended> Company, List<MutableEntityExtended> GroupList, List<MutableEntityExtended> OppList)
        {
            // Called once, before the loop, so the lookups for every contact search the same
            // _kapiFields.
            _kapi.GetContactFields();
            foreach (var contactID in lstContact)
            {
                // A fresh dictionary per contact keeps one contact's OverwriteIfBlank removals
                // from affecting the next contact.
                Dictionary<string, object> fields = new Dictionary<string, object>();
				// Logs each contact ID before its fields are built.
				_logger.Log("UpdateContactK: " + contactID.ToString());
                // Only the first entry of Company is used. A null or empty list leaves both
                // company keys out of the update.
                if (Company != null && Company.Count > 0)
                {
                    fields["SalesCompany.1.Name"] = Company[0].GetFieldValue("SalesCompany.1.Name");
                    fields["SalesCompany.1.ID"] = Company[0].ID;
                }
                // This assignment writes to the caller's contactMap object, so the caller still
                // sees "FullName" after return. The lookup below then matches a field whose
                // SelectFieldName is "FullName", whatever the map held before.
                contactMap.FullName = "FullName";
                // The full name goes in under this fixed key, and it is also passed to
                // WriteValueToContactK on the next line.
                fields["SalesPerson.1.FullName"] = contactData.FullName;
                WriteValueToContactK(fields, contactData.FullName, _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.FullName));
                // ToShortDateString formats by the current culture's short date pattern, so the
                // text sent depends on the machine's regional settings.
                WriteValueToContactK(fields, contactData.Birthday.ToShortDateString(),
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Birthday));
                // Each call receives the first _kapiFields entry whose SelectFieldName equals the
                // mapped name, or null when none matches. WriteValueToContactK decides what to do
                // with a null field.
                WriteValueToContactK(fields, contactData.BusAddress,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.BusAddress));
                WriteValueToContactK(fields, contactData.BusCity,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.BusCity));
                WriteValueToContactK(fields, contactData.BusCountry,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.BusCountry));
                WriteValueToContactK(fields, contactData.BusPostalCode,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.BusPostalCode));
                WriteValueToContactK(fields, contactData.BusProvince,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.BusProvince));
                WriteValueToContactK(fields, contactData.Company,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Company));
                WriteValueToContactK(fields, contactData.Department,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Department));
                WriteValueToContactK(fields, contactData.Email1,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Email1));
                WriteValueToContactK(fields, contactData.Email2,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Email2));
                WriteValueToContactK(fields, contactData.Email3,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Email3));
                WriteValueToContactK(fields, contactData.FaxPhone,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.FaxPhone));
                WriteValueToContactK(fields, contactData.HomeAddress,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeAddress));
                WriteValueToContactK(fields, contactData.HomeCity,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeCity));
                WriteValueToContactK(fields, contactData.HomeCountry,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeCountry));
                WriteValueToContactK(fields, contactData.HomePhone,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.HomePhone));
                WriteValueToContactK(fields, contactData.HomePostalCode,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.HomePostalCode));
                WriteValueToContactK(fields, contactData.HomeProvince,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeProvince));
                WriteValueToContactK(fields, contactData.IMAddress,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.IMAddress));
                WriteValueToContactK(fields, contactData.MailingAddress,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingAddress));
                WriteValueToContactK(fields, contactData.MailingCity,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingCity));
                WriteValueToContactK(fields, contactData.MailingCountry,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingCountry));
                WriteValueToContactK(fields, contactData.MailingPostalCode,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingPostalCode));
                WriteValueToContactK(fields, contactData.MailingProvince,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingProvince));
                WriteValueToContactK(fields, contactData.MobilePhone,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.MobilePhone));
                WriteValueToContactK(fields, contactData.OtherAddress,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherAddress));
                WriteValueToContactK(fields, contactData.OtherCity,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherCity));
                WriteValueToContactK(fields, contactData.OtherCountry,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherCountry));
                WriteValueToContactK(fields, contactData.OtherPhone,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherPhone));
                WriteValueToContactK(fields, contactData.OtherPostalCode,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherPostalCode));
                WriteValueToContactK(fields, contactData.OtherProvince,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherProvince));
                WriteValueToContactK(fields, contactData.PrimaryPhone,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.PrimaryPhone));
                WriteValueToContactK(fields, contactData.Website,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Website));
                WriteValueToContactK(fields, contactData.Department,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.Department));
                WriteValueToContactK(fields, contactData.JobTitle,
                    _kapiFields.FirstOrDefault(f => f.SelectFieldName == contactMap.JobTitle));
                // Stored data is read only in this mode. Any other update type sends every
                // collected key, overwriting what is stored.
                if (updateType == UpdateType.OverwriteIfBlank)
                {
                    // Costs one extra fetch per contact before the update.
                    MutableEntityExtended stored = _kapi.GetContactByID(contactID);
                    // ToList takes a snapshot of the keys, because removing entries while
                    // enumerating Keys would throw InvalidOperationException. A key is dropped
                    // only when the stored value's text is non-empty. For example, a stored Email1
                    // of "a@b" removes Email1 from the update. A stored null or empty Website
                    // keeps Website, so it is written.
                    foreach (string key in fields.Keys.Where(k => !string.IsNullOrEmpty(stored.GetFieldValue(k)?.ToString())).ToList())
                        fields.Remove(key);
                }
                // The update carries only the ID and the remaining fields. It is sent even when
                // OverwriteIfBlank has removed every key, leaving Fields empty.
                _kapi.UpdateContact(new MutableEntityExtended
                {
                    ID = contactID,
                    Fields = fields,
                });
            }
        }
    }
}
