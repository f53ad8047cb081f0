using Newtonsoft.Json;

namespace Act4Outlook.Shared
{
    /// <summary>The lower-case names SendToActForm fills an Outlook contact's fields in by; each is the field of the same meaning.</summary>
    public partial class ContactFieldObject
    {
        [JsonIgnore] public string fullname { get => FullName; set => FullName = value; }
        [JsonIgnore] public string websiteaddress { get => Website; set => Website = value; }
        [JsonIgnore] public string department { get => Department; set => Department = value; }
        [JsonIgnore] public string addresscompany { get => Company; set => Company = value; }
        [JsonIgnore] public string emailaddresswork { get => Email1; set => Email1 = value; }
        [JsonIgnore] public string emailaddresshome { get => Email2; set => Email2 = value; }
        [JsonIgnore] public string emailaddressother { get => Email3; set => Email3 = value; }
        [JsonIgnore] public string addressstwork { get => BusAddress; set => BusAddress = value; }
        [JsonIgnore] public string addressshome { get => HomeAddress; set => HomeAddress = value; }
        [JsonIgnore] public string addresssmailing { get => MailingAddress; set => MailingAddress = value; }
        [JsonIgnore] public string addresssother { get => OtherAddress; set => OtherAddress = value; }
        [JsonIgnore] public string addresscitywork { get => BusCity; set => BusCity = value; }
        [JsonIgnore] public string addresscityhome { get => HomeCity; set => HomeCity = value; }
        [JsonIgnore] public string addresscitymailing { get => MailingCity; set => MailingCity = value; }
        [JsonIgnore] public string addresscityother { get => OtherCity; set => OtherCity = value; }
        [JsonIgnore] public string addressstatework { get => BusProvince; set => BusProvince = value; }
        [JsonIgnore] public string addressstatehome { get => HomeProvince; set => HomeProvince = value; }
        [JsonIgnore] public string addressstatemailing { get => MailingProvince; set => MailingProvince = value; }
        [JsonIgnore] public string addressstateother { get => OtherProvince; set => OtherProvince = value; }
        [JsonIgnore] public string addresszipwork { get => BusPostalCode; set => BusPostalCode = value; }
        [JsonIgnore] public string addressziphome { get => HomePostalCode; set => HomePostalCode = value; }
        [JsonIgnore] public string addresszipmailing { get => MailingPostalCode; set => MailingPostalCode = value; }
        [JsonIgnore] public string addresszipother { get => OtherPostalCode; set => OtherPostalCode = value; }
        [JsonIgnore] public string addresscountrywork { get => BusCountry; set => BusCountry = value; }
        [JsonIgnore] public string addresscountryhome { get => HomeCountry; set => HomeCountry = value; }
        [JsonIgnore] public string addresscountrymailing { get => MailingCountry; set => MailingCountry = value; }
        [JsonIgnore] public string addresscountryother { get => OtherCountry; set => OtherCountry = value; }
        [JsonIgnore] public string phonework { get => PrimaryPhone; set => PrimaryPhone = value; }
        [JsonIgnore] public string phonehome { get => HomePhone; set => HomePhone = value; }
        [JsonIgnore] public string phonemobile { get => MobilePhone; set => MobilePhone = value; }
        [JsonIgnore] public string phoneother { get => OtherPhone; set => OtherPhone = value; }
        [JsonIgnore] public string title { get => JobTitle; set => JobTitle = value; }
    }
}
