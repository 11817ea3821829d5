/*
 * Reads only a Version element's uID and its Links children. XmlSerializer ignores the other
 * attributes and elements by default.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    [XmlRoot("Version")]
    public class VersionWithLinks
    {
        /// <summary>
        /// Идентификатор конфигурации.
        /// </summary>
        [XmlAttribute("uID")]
        public string Id { get; set;}
        
        [XmlElement("Links")]
        public Links[] Links {get;set;}
    }
}
