using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// A named configuration that lists product variants by identifier only.
    /// </summary>
    public class VersionConfig
    {
        /// <summary>
        /// Наименование конфигурации.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Варианты изделия конфигурации.
        /// </summary>
        [XmlElement("Variant")]
        public Variant[] Variants {get; set;}

        /// <summary>
        /// Only the variant identifier is read; names and links are given in ChangeVariant.
        /// </summary>
        public class Variant
        {
            /// <summary>
            /// Идентификатор варианта изделия.
            /// </summary>
            [XmlAttribute("uIDVariant")]
            public string Id {get; set;}
        }
    }
}
