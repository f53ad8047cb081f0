/*
 * Holds the address, credentials, port, SSL/TLS flags and connection count for one mail server.
 */
using System;
using System.Xml.Serialization;

namespace Mailmerge4Act.Plugin.Classes
{
    public partial class EmailServerSettings
    {
        public string ServerAddress { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public Decimal Port { get; set; }
        public Boolean UseSSL { get; set; }
        public Boolean UseTLS { get; set; }
        public Decimal NumberOfConnections { get; set; }

        public EmailServerSettings()
        {
            // The connection count starts at 1 rather than the default 0, while other properties
            // keep their type defaults.
            NumberOfConnections = 1;
        }
    }
}
