namespace MelriVia.OutlookAddin.Classes
{
    public class ProductDto
    {
        public string Name { get; set; }
        public decimal Price { get; set; }
        public override string ToString() => Name;
    }

    public class FieldObject
    {
        public string FieldName { get; set; }
        public string FieldCaption { get; set; }
    }
}
