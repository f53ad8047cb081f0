// Stand-in for the maker's opt-in web service (frmUpdate's "Data Exchange"): an HTTP server on 127.0.0.1 that serves
//   GET api/Mailer/{AccountID}              -> {"RecordIDs":[contact ids]}
//   GET api/Mailer/{AccountID}/{contactId}  -> {"Accepted":bool,"guid":"...","DateSubmitted":"..."}
// from a JSON file {"ACCOUNT": {"contact id": {"Accepted":..., "guid":..., "DateSubmitted":...}}}; 404 for an unknown account or contact.
// Usage: OptinService.exe DATAFILE PORT   (prints "listening on http://127.0.0.1:PORT/" once ready)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OptinService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var accounts = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, JObject>>>(File.ReadAllText(args[0]));
            string prefix = "http://127.0.0.1:" + args[1] + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("listening on " + prefix);
            while (true)
            {
                var context = listener.GetContext();
                string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                object body = null;
                if (parts.Length >= 3 && parts[0] == "api" && parts[1] == "Mailer" && accounts.TryGetValue(parts[2], out var contacts))
                {
                    if (parts.Length == 3)
                        body = new { RecordIDs = contacts.Keys.ToArray() };
                    else if (parts.Length == 4 && contacts.TryGetValue(parts[3], out var answer))
                        body = answer;
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                context.Response.ContentType = "application/json";
                byte[] bytes = Encoding.UTF8.GetBytes(body == null ? "{}" : JsonConvert.SerializeObject(body));
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Response.StatusCode);
            }
        }
    }
}
