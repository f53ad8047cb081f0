/*
 * Adds a Birthday, held as a string like every inherited field.
 */
namespace Act4Outlook.Shared
{
    public class ContactFieldMap : ContactFieldData
    {
        public string Birthday { get; set; }
    }
}
