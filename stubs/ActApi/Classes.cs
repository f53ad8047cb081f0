// Stand-in for Act! CRM's client API (AWAI.Framework / KAPI): the record classes of AWAI.Framework.Classes
// (contacts, companies, groups, opportunities, fields, users, activities, histories, processes, products)
// as the add-in and the plug-in use them. They are stored as they are in the JSON database file (see Store.cs).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AWAI.Framework.Classes
{
    /// <summary>Record types, compared with strings by the callers.</summary>
    public static class RecordType
    {
        public const string Contact = "Contact";
        public const string Company = "Company";
        public const string Group = "Group";
        public const string Opportunity = "Opportunity";
    }

    /// <summary>Field types, compared with strings and used in switch statements by the callers.</summary>
    public static class FieldType
    {
        public const string Character = "Character";
        public const string InitialCaps = "InitialCaps";
        public const string Lowercase = "Lowercase";
        public const string Uppercase = "Uppercase";
        public const string Memo = "Memo";
        public const string Email = "Email";
        public const string Url = "Url";
        public const string Phone = "Phone";
        public const string YesNo = "YesNo";
        public const string Date = "Date";
        public const string DateTime = "DateTime";
        public const string AnnualEvent = "AnnualEvent";
        public const string Picture = "Picture";
    }

    /// <summary>Names of contact fields, for FieldSelection and KAPI's FieldsToSelect.</summary>
    public static class UFields
    {
        public const string RecordId = "ID";
        public const string FirstName = "FirstName";
        public const string LastName = "LastName";
        public const string EmailAddress = "EmailAddress";
    }

    /// <summary>Field metadata of one record type.</summary>
    public class Field
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string AliasName { get; set; }
        public string ColumnName { get; set; }
        public string Type { get; set; }
        public bool IsCustom { get; set; }
        public string RecordType { get; set; }
        public bool IsActive { get; set; } = true;
        public int Length { get; set; }
        [JsonIgnore] public string FieldType { get => Type; set => Type = value; }
        [JsonIgnore] public string InternalName { get => Name; set => Name = value; }
        [JsonIgnore] public string FieldName { get => Name; set => Name = value; }
        /// <summary>The caption the plug-in's contact lists find the field by ("Full Name", "Company", "E-mail").</summary>
        public string SqlColumnName { get; set; }
        [JsonIgnore] public string DataSourceName { get => ColumnName; set => ColumnName = value; }
        [JsonIgnore] public string DefaultLabel { get => DisplayName; set => DisplayName = value; }
        [JsonIgnore] public string DefaultHeading { get => DisplayName; set => DisplayName = value; }
        public override string ToString() => DisplayName;
    }

    public class Address
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    /// <summary>Base of every stored record: an id, the time of the last change and the fields that have no property.</summary>
    public abstract class RecordBase
    {
        public Guid ID { get; set; }
        [JsonProperty] internal DateTimeOffset Created { get; set; }
        public DateTimeOffset Edited { get; set; }
        public Dictionary<string, object> CustomFields { get; set; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        [JsonIgnore] public Guid KAPI_ID { get => ID; set => ID = value; }
        /// <summary>Sets a field (property or custom field) by its name.</summary>
        public void SetField(string name, object value) => Store.SetValue(this, name, value);
    }

    public class Contact : RecordBase
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Company { get; set; }
        public string CompanyID { get; set; }
        public string EmailAddress { get; set; }
        public string AltEmailAddress { get; set; }
        public string PersonalEmailAddress { get; set; }
        public Address BusinessAddress { get; set; }
        public Address HomeAddress { get; set; }
        public int? BusinessCountryCode { get; set; }
        public int? HomeCountryCode { get; set; }
        public int? AlternateCountryCode { get; set; }
        public int? MobileCountryCode { get; set; }
        /// <summary>The user who manages the contact; UpdateContact keeps the stored one when this is null.</summary>
        public Guid? RecordManager { get; set; }
        [JsonIgnore] public string l_first_name => FirstName;
        [JsonIgnore] public string l_last_name => LastName;
        public override string ToString() => FullName ?? ((FirstName + " " + LastName).Trim());
    }

    public class User
    {
        /// <summary>The user's own contact record (My Record).</summary>
        public Guid ID { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public override string ToString() => DisplayName;
    }

    public class ContactLink
    {
        public Guid ID { get; set; }
        internal string Name;
        public override string ToString() => Name ?? ID.ToString();
    }

    public class CompanyLink { public Guid ID { get; set; } }

    public class GroupLink { public Guid ID { get; set; } }

    public class OpportunityLink { public Guid ID { get; set; } }

    /// <summary>Ownership and privacy of histories and activities.</summary>
    public abstract class LinkedEntityBase
    {
        public Guid ID { get; set; }
        public bool IsPrivate { get; set; }
        public Guid CreateUserID { get; set; }
        public Guid ManageUserID { get; set; }
        public DateTimeOffset Edited { get; set; }
    }

    /// <summary>Start, end and details of histories and activities.</summary>
    public abstract class TimedLinkedEntityBase : LinkedEntityBase
    {
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public string Details { get; set; }
    }

    /// <summary>The records a history or activity is linked to.</summary>
    public abstract class SubLinkedEntityBase : TimedLinkedEntityBase
    {
        public List<ContactLink> Contacts { get; set; } = new List<ContactLink>();
        public List<CompanyLink> Companies { get; set; } = new List<CompanyLink>();
        public List<GroupLink> Groups { get; set; } = new List<GroupLink>();
        public List<OpportunityLink> Opportunities { get; set; } = new List<OpportunityLink>();
    }

    public class Activity : SubLinkedEntityBase
    {
        public string Subject { get; set; }
        public string Location { get; set; }
        public bool IsTimeless { get; set; }
        public bool IsAlarmed { get; set; }
        public int LeadMinutes { get; set; }
        public bool IsCleared { get; set; }
        public int ActivityTypeId { get; set; }
        [JsonIgnore] public Guid Id => ID;
        /// <summary>The user the activity is scheduled for (the organizer).</summary>
        [JsonProperty] internal Guid ScheduledForUserID { get; set; }
    }

    public class ActivityType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; } = true;
        public override string ToString() => Name;
    }

    public class Opportunity : RecordBase
    {
        public string Name { get; set; }
        public List<ContactLink> Contacts { get; set; } = new List<ContactLink>();
        public Opportunities.Stage Stage { get; set; }
        public Opportunities.Status Status { get; set; }
        public DateTimeOffset EstimatedCloseDate { get; set; }
        [JsonIgnore] public Guid Guid => ID;
        [JsonIgnore] public OpportunityEntityInfo entityInfo => new OpportunityEntityInfo { entityCaption = Name };
        public override string ToString() => Name;
    }

    public class OpportunityEntityInfo
    {
        public string entityCaption { get; set; }
    }
}

namespace AWAI.Framework.Classes.Companies
{
    public class Company : RecordBase
    {
        public string Name { get; set; }
        [JsonIgnore] public string l_name => Name;
        public override string ToString() => Name;
    }
}

namespace AWAI.Framework.Classes.Groups
{
    public class Group : RecordBase
    {
        public string Name { get; set; }
        [JsonIgnore] public string l_name => Name;
        public override string ToString() => Name;
    }
}

namespace AWAI.Framework.Classes.Opportunities
{
    public enum Status { Open = 0, ClosedWon = 1, ClosedLost = 2, Inactive = 3 }

    public class Stage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public override string ToString() => Name;
    }

    public class Process
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<Stage> Stages { get; set; } = new List<Stage>();
        public override string ToString() => Name;
    }
}

namespace AWAI.Framework.Classes.Products
{
    public class Product
    {
        [JsonProperty] internal Guid ID { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public decimal Quantity { get; set; }
        public decimal Discount { get; set; }
        public decimal Total { get; set; }
        public override string ToString() => Name;
    }
}

namespace AWAI.Framework.Classes.PickLists
{
    public class PickListItem
    {
        public string Value { get; set; }
        public override string ToString() => Value;
    }
}

namespace AWAI.Framework.Classes.HistoryType
{
    public class HistoryType
    {
        public Guid ID { get; set; }
        /// <summary>Same as <see cref="ID"/>.</summary>
        [JsonIgnore] public Guid Id { get => ID; set => ID = value; }
        public string Name { get; set; }
        /// <summary>The type's number, by which KAPI names it.</summary>
        [JsonProperty] internal int Number { get; set; }
        public override string ToString() => Name;
    }

    /// <summary>The history types Act! itself defines; the database file maps each to a history type number.</summary>
    public enum SystemHistoryType { InboundEmail, OutboundEmail, Email, Phone_Call }

    public enum HistoryFormat { Text }

    /// <summary>A history record (AWAI shape). It lives beside HistoryType so that files which also import
    /// KAPI.Classes.Histories (the KAPI shape) are not ambiguous.</summary>
    public class History : SubLinkedEntityBase
    {
        public string Regarding { get; set; }
        public Guid HistoryTypeID { get; set; }
        [JsonProperty] internal HistoryFormat Format { get; set; }
    }
}
