/*
 * Plain settings holder for a field name and API key, which ConfigurationItem creates empty in its
 * constructor.
 */
namespace LanraTro.Config
{
    public class BVIntegration
    {
        public string FieldName { get; set; }
        public string APIKey { get; set; }

        /// <summary>
        /// Leaves both properties null until they are set.
        /// </summary>
        public BVIntegration()
        {
        }
    }
}
