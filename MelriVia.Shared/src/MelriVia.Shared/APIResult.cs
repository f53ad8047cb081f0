/*
 * Holds the outcome of a call: an error flag, an error kind and a message.
 */
namespace MelriVia.Shared
{
    public class APIResult
    {
        public bool HasError { get; set; }
        public ErrorType ErrorType { get; set; }
        public string Message { get; set; }

        public APIResult()
        {
        }
    }
}
