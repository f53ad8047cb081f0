namespace MelriVia.OutlookAddin.Controls
{
    /// <summary>The names CreateContactForm reads: the column names of the e-mail field and of the name field (which the
    /// grid prefills with the sender's address and name; the key of the name's column is "Phone"), the caption of its
    /// messages, and the endings of the address fields' names.</summary>
    public static class FormsRes
    {
        public static string Email => "EMAIL";
        public static string Phone => "NAME";
        public static string CreateContactFormCreateContact => "Create Contact";
        public static string AddressLine1 => "Line1";
        public static string AddressLine2 => "Line2";
        public static string AddressLine3 => "Line3";
        public static string City => "City";
        public static string State => "State";
        public static string Country => "Country";
        public static string PostalCode => "PostalCode";
    }
}
