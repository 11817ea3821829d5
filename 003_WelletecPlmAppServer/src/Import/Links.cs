using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// A named group of link versions; LinkName holds the link type.
    /// </summary>
    public class Links
    {
        /// <summary>
        /// Тип связи.
        /// </summary>
        [XmlAttribute]
        public string LinkName { get; set;}

        /// <summary>
        /// Конфигурации объекта.
        /// </summary>
        [XmlElement("LinkVersion")]
        public LinkVersion[] Versions { get; set; }
    }
}
