namespace MelriVia.Shared
{
    /// <summary>
    /// The field of an Entity (Company, Contact, Group, Opportunity)
    /// </summary>
    public class EntityField
    {
        /// <summary>
        /// The name and the value both start as null, and the value is carried as text.
        /// </summary>
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
    }
}
