/*
 * Two nested helpers of the send-to-Act form keep per-instance state that their one-argument
 * methods read or fill. LinkedRecordIds gathers the ID of each passed opportunity, contact,
 * company or group into one of four lists on its instance. ContactFieldFilter tests whether a
 * DBField's display name matches one entry of the contact field map in contactMap, ignoring case
 * by lowercasing both sides. contactMap must be set before any test runs, and each test checks
 * exactly one map entry.
 */
using Act4Lang;
using Act4Outlook.OutlookPlugin.Log;
using Act4Outlook.Shared;
using MelriVia.Shared;
using AWAI.Framework.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using KAPI.API;
using KAPI.Classes.Fields;
using LanraTro.Classes;
using LanraTro.Lang;
using System;
using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        private sealed partial class LinkedRecordIds
        {
            /// <summary>
            /// Stores the ID of an Opportunity object in the opportunity list;
            /// AddOpportunityEntityId below fills the same list from a MutableEntityExtended, so
            /// both kinds of input end up side by side.
            /// </summary>
            internal void AddOpportunityId(AWAI.Framework.Classes.Opportunity x)
            {
                oppIDList.Add(x.ID);
            }

            /// <summary>
            /// Adds the entity's ID to the contact list as given, with no check here for a repeated
            /// or empty ID.
            /// </summary>
            internal void AddContactId(AWAI.Framework.Classes.KAPI.MutableEntityExtended x)
            {
                contactIDList.Add(x.ID);
            }

            /// <summary>
            /// Same as AddContactId but fills the company list, so the caller must choose the
            /// method that matches the entity's kind.
            /// </summary>
            internal void AddCompanyId(AWAI.Framework.Classes.KAPI.MutableEntityExtended x)
            {
                companyIDList.Add(x.ID);
            }

            /// <summary>
            /// Fills the group list; a null entity throws when its ID is read.
            /// </summary>
            internal void AddGroupId(AWAI.Framework.Classes.KAPI.MutableEntityExtended x)
            {
                groupIDList.Add(x.ID);
            }

            /// <summary>
            /// Opportunities passed as MutableEntityExtended rather than Opportunity land in the
            /// same oppIDList as AddOpportunityId.
            /// </summary>
            internal void AddOpportunityEntityId(AWAI.Framework.Classes.KAPI.MutableEntityExtended x)
            {
                oppIDList.Add(x.ID);
            }
        }

        private sealed partial class ContactFieldFilter
        {
            /// <summary>
            /// Map from contact roles to display names of database fields; every test below reads
            /// it, so a null map throws NullReferenceException.
            /// </summary>
            public ContactFieldMap contactMap;

            /// <summary>
            /// Lowercases both names with the current culture and compares them; for example "Full
            /// Name" against a mapped "FULL NAME" gives "full name" twice and returns true. If the
            /// map entry is null, the right side is null and the result is false, while a null
            /// DisplayName throws.
            /// </summary>
            internal bool IsFullNameField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.FullName?.ToLower();
            }

            internal bool IsBirthdayField(DBField x)
            {
                // An unset Birthday entry makes this false for every field.
                return x.DisplayName.ToLower() == contactMap.Birthday?.ToLower();
            }

            internal bool IsBusAddressField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.BusAddress?.ToLower();
            }

            internal bool IsBusCityField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.BusCity?.ToLower();
            }

            internal bool IsBusCountryField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.BusCountry?.ToLower();
            }

            internal bool IsBusPostalCodeField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.BusPostalCode?.ToLower();
            }

            internal bool IsBusProvinceField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.BusProvince?.ToLower();
            }

            internal bool IsCompanyField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.Company?.ToLower();
            }

            internal bool IsDepartmentField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.Department?.ToLower();
            }

            internal bool IsEmail1Field(DBField x)
            {
                // Email1, Email2 and Email3 each match on their own map entry, so one DBField can
                // match more than one of them if the map gives two entries the same name.
                return x.DisplayName.ToLower() == contactMap.Email1?.ToLower();
            }

            internal bool IsEmail2Field(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.Email2?.ToLower();
            }

            internal bool IsEmail3Field(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.Email3?.ToLower();
            }

            /// <summary>
            /// From here to IsMappedField34 each test reads its map entry through a helper taking
            /// contactMap, casts the result to string and lowercases it. A null result gives false,
            /// and a non-string result throws InvalidCastException before any comparison.
            /// </summary>
            internal bool IsMappedField13(DBField x)
            {
                // The cast comes before ?.ToLower(), so a null from the helper passes the cast and
                // leaves the right side null.
                return x.DisplayName.ToLower() == ((string)WuRrQq59AMen1XBDkIH(contactMap))?.ToLower();
            }

            internal bool IsMappedField14(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)IvI5ba5M3qPZORIpuNF(contactMap))?.ToLower();
            }

            internal bool IsMappedField15(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)hG0gxa56n8OLpdTCah7(contactMap))?.ToLower();
            }

            internal bool IsMappedField16(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)P5sPUQ5aZ8sqc5Vckx5(contactMap))?.ToLower();
            }

            internal bool IsMappedField17(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)qdnydD5W6NLb9TNytrm(contactMap))?.ToLower();
            }

            internal bool IsMappedField18(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)e7lij15IjDmcYhTNpgc(contactMap))?.ToLower();
            }

            internal bool IsMappedField19(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)tPKods5GtXFCyjR4VTA(contactMap))?.ToLower();
            }

            internal bool IsMappedField20(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)dSepYB5xUVWC0UKAhtC(contactMap))?.ToLower();
            }

            internal bool IsMappedField21(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)UOfO135Q9V77IYPLOLg(contactMap))?.ToLower();
            }

            internal bool IsMappedField22(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)D7XyMm5s8URM9b6dSlK(contactMap))?.ToLower();
            }

            internal bool IsMappedField23(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)fbsYLe5LLfDP8GXQIpA(contactMap))?.ToLower();
            }

            internal bool IsMappedField24(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)vbs9Gd5KmQ3UqDnjZTh(contactMap))?.ToLower();
            }

            internal bool IsMappedField25(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)pNo9Da5U4BPOQLlhvGB(contactMap))?.ToLower();
            }

            internal bool IsMappedField26(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)ziY51251MxFRVYV9BdS(contactMap))?.ToLower();
            }

            internal bool IsMappedField27(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)f7cyqY5dH5cla5dfo4j(contactMap))?.ToLower();
            }

            internal bool IsMappedField28(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)TMXOe85urjC6eyPPQjJ(contactMap))?.ToLower();
            }

            internal bool IsMappedField29(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)smSh2F5FPV1HCbvesTO(contactMap))?.ToLower();
            }

            internal bool IsMappedField30(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)MoBHDu5VdZFmc92hiJS(contactMap))?.ToLower();
            }

            internal bool IsMappedField31(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)fyibkr5neBZwnOCSl1O(contactMap))?.ToLower();
            }

            internal bool IsMappedField32(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)l0RoMQ5r5fRFoWo0Cbr(contactMap))?.ToLower();
            }

            internal bool IsMappedField33(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)uycdTc5T48KtoATXpG7(contactMap))?.ToLower();
            }

            internal bool IsMappedField34(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)ARVKNy5lT8e7PpxUJxZ(contactMap))?.ToLower();
            }

            /// <summary>
            /// Compares against the same Department entry as IsDepartmentField, so for any given
            /// field both tests return the same result.
            /// </summary>
            internal bool IsSecondDepartmentField(DBField x)
            {
                return x.DisplayName.ToLower() == contactMap.Department?.ToLower();
            }

            /// <summary>
            /// Follows the helper, cast and lowercase steps of IsMappedField13, reading its entry
            /// through its own helper.
            /// </summary>
            internal bool IsMappedField36(DBField x)
            {
                return x.DisplayName.ToLower() == ((string)TtNVyW55Vh7thpeAbpL(contactMap))?.ToLower();
            }
        }
    }
}
