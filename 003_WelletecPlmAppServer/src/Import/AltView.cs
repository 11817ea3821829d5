/*
 * XML shapes for an alternative view: one main View element plus any number of Annotation
 * elements. Both inherit Base64Content, so the file bytes travel as base64 element text while
 * checksum, extension, author, date and state travel as attributes.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    public class AltView
    {
        /// <summary>
        /// Основной вид.
        /// </summary>
        [XmlElement]
        public View View { get; set;}

        /// <summary>
        /// Массив аннотаций. (графический документ)
        /// </summary>
        [XmlElement("Annotation")]
        public Annotation[] Annotations {get; set;}
    }

    /// <summary>
    /// The checksum maps to "CRC" and the extension to lower-case "ext". XML names are
    /// case-sensitive, so these differ from Annotation's "AltViewCrc" and "Ext".
    /// </summary>
    public class View : Base64Content
    {
        /// <summary>
        /// Контрольная сумма файла
        /// </summary>
        [XmlAttribute("CRC")]
        public long Crc { get; set;}

        /// <summary>
        /// Расширение файла
        /// </summary>
        [XmlAttribute("ext")]
        public string Extension { get; set; }

        [XmlAttribute]
        public string AuthorName { get; set; }

        [XmlAttribute]
        public string AuthorFullname { get; set; }

        /// <summary>
        /// The date is kept as a raw string, so no date parsing happens during (de)serialization.
        /// </summary>
        [XmlAttribute]
        public string DateOfCreate { get; set; }

        [XmlAttribute]
        public string StateName { get; set; }

        [XmlAttribute]
        public string MarkingPatternName { get; set; }

    }

    /// <summary>
    /// Annotation's Crc is read from "AltViewCrc", the main view's checksum, which ties an
    /// annotation to the view it belongs to.
    /// </summary>
    public class Annotation : Base64Content
    {
        /// <summary>
        /// Контрольная сумма основного вида.
        /// </summary>
        [XmlAttribute("AltViewCrc")]
        public long Crc { get; set; }

        [XmlAttribute("Ext")]
        public string Extension { get; set; }
        
        [XmlAttribute]
        public string AuthorName { get; set; }
        
        [XmlAttribute]
        public string AuthorFullname { get; set; }
        
        [XmlAttribute]
        public string DateOfCreate { get; set; }
        
        [XmlAttribute]
        public string StateName { get; set; }
    }
}
