/*
 * Base class for import elements whose body is binary data. XmlSerializer writes a byte[] marked
 * XmlText as base64 text and decodes it back on read.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    public class Base64Content
    {
        [XmlText]
        public byte[] Content { get; set; }
    }

    /// <summary>
    /// Attribute carries its value twice over: as the Value attribute string and as the inherited
    /// base64 element content.
    /// </summary>
    public class Attribute : Base64Content
    {
        [XmlAttribute]
        public string Name { get; set; }
        
        /// <summary>
        /// Единица измерения.
        /// </summary>
        [XmlAttribute]
        public string MUnit { get; set; }

        /// <summary>
        /// Уникальный идентификатор атрибута.
        /// </summary>
        [XmlAttribute("GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// Значение атрибута.
        /// </summary>
        /// <example>0</example>
        [XmlAttribute]
        public string Value { get; set; }
    }
}
