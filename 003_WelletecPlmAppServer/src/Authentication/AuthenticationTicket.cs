/*
 * Carries login data (database name, user name and password, OS user name and an OS-user flag),
 * each written by XmlSerializer as an XML attribute.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Authentication
{
    public class AuthenticationTicket
    {
        [XmlAttribute]
        public string DbName { get; set; }

        [XmlAttribute]
        public string Username { get; set; }

        [XmlAttribute]
        public string Password { get; set; }

        [XmlAttribute]
        public string OsUsername { get; set; }

        [XmlAttribute]
        public bool IsOsUser { get; set; }
    }
}
