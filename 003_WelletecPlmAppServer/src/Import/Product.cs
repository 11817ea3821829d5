using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// Root element of an imported product; each Version child element becomes one entry of
    /// Versions, in document order.
    /// </summary>
    public class Product
    {
        [XmlAttribute]
        public bool IsProject { get; set; }
        
        /// <summary>
        /// Наименование объекта.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
        
        /// <summary>
        /// Тип объекта.
        /// </summary>
        [XmlAttribute]
        public string Type { get; set; }
        
        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        [XmlAttribute("pID")]
        public string Id { get; set; }

        /// <summary>
        /// Конфигурация объекта.
        /// </summary>
        [XmlElement("Version")]
        public Version[] Versions { get; set; }
    }
}
