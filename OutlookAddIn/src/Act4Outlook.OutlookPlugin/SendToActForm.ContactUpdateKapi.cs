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
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateContactK(List<Guid> lstContact, ContactFieldMap contactMap, ContactFieldObject contactData, UpdateType updateType, List<MutableEntityExtended> Company, List<MutableEntityExtended> GroupList, List<MutableEntityExtended> OppList)
        {
            G4795rLJSN.GetContactFields();
            foreach (var contactID in lstContact)
            {
                Dictionary<string, object> fields = new Dictionary<string, object>();
				TJC9SYJ9Pb.Log("UpdateContactK: " + contactID.ToString());
                if (Company != null && Company.Count > 0)
                {
                    fields["SalesCompany.1.Name"] = Company[0].GetFieldValue("SalesCompany.1.Name");
                    fields["SalesCompany.1.ID"] = Company[0].ID;
                }
                contactMap.FullName = "FullName";
                fields["SalesPerson.1.FullName"] = contactData.FullName;
                WriteValueToContactK(fields, contactData.FullName, UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.FullName));
                WriteValueToContactK(fields, contactData.Birthday.ToShortDateString(),
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Birthday));
                WriteValueToContactK(fields, contactData.BusAddress,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.BusAddress));
                WriteValueToContactK(fields, contactData.BusCity,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.BusCity));
                WriteValueToContactK(fields, contactData.BusCountry,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.BusCountry));
                WriteValueToContactK(fields, contactData.BusPostalCode,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.BusPostalCode));
                WriteValueToContactK(fields, contactData.BusProvince,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.BusProvince));
                WriteValueToContactK(fields, contactData.Company,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Company));
                WriteValueToContactK(fields, contactData.Department,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Department));
                WriteValueToContactK(fields, contactData.Email1,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Email1));
                WriteValueToContactK(fields, contactData.Email2,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Email2));
                WriteValueToContactK(fields, contactData.Email3,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Email3));
                WriteValueToContactK(fields, contactData.FaxPhone,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.FaxPhone));
                WriteValueToContactK(fields, contactData.HomeAddress,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeAddress));
                WriteValueToContactK(fields, contactData.HomeCity,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeCity));
                WriteValueToContactK(fields, contactData.HomeCountry,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeCountry));
                WriteValueToContactK(fields, contactData.HomePhone,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.HomePhone));
                WriteValueToContactK(fields, contactData.HomePostalCode,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.HomePostalCode));
                WriteValueToContactK(fields, contactData.HomeProvince,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.HomeProvince));
                WriteValueToContactK(fields, contactData.IMAddress,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.IMAddress));
                WriteValueToContactK(fields, contactData.MailingAddress,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingAddress));
                WriteValueToContactK(fields, contactData.MailingCity,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingCity));
                WriteValueToContactK(fields, contactData.MailingCountry,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingCountry));
                WriteValueToContactK(fields, contactData.MailingPostalCode,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingPostalCode));
                WriteValueToContactK(fields, contactData.MailingProvince,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.MailingProvince));
                WriteValueToContactK(fields, contactData.MobilePhone,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.MobilePhone));
                WriteValueToContactK(fields, contactData.OtherAddress,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherAddress));
                WriteValueToContactK(fields, contactData.OtherCity,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherCity));
                WriteValueToContactK(fields, contactData.OtherCountry,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherCountry));
                WriteValueToContactK(fields, contactData.OtherPhone,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherPhone));
                WriteValueToContactK(fields, contactData.OtherPostalCode,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherPostalCode));
                WriteValueToContactK(fields, contactData.OtherProvince,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.OtherProvince));
                WriteValueToContactK(fields, contactData.PrimaryPhone,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.PrimaryPhone));
                WriteValueToContactK(fields, contactData.Website,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Website));
                WriteValueToContactK(fields, contactData.Department,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.Department));
                WriteValueToContactK(fields, contactData.JobTitle,
                    UNW9ap0CK0.FirstOrDefault(f => f.SelectFieldName == contactMap.JobTitle));
                if (updateType == UpdateType.OverwriteIfBlank)
                {
                    MutableEntityExtended stored = G4795rLJSN.GetContactByID(contactID);
                    foreach (string key in fields.Keys.Where(k => !string.IsNullOrEmpty(stored.GetFieldValue(k)?.ToString())).ToList())
                        fields.Remove(key);
                }
                G4795rLJSN.UpdateContact(new MutableEntityExtended
                {
                    ID = contactID,
                    Fields = fields,
                });
            }
        }
    }
}
