using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// A change group naming the configurations it affects and the product variants it carries.
    /// </summary>
    public class ChangeGroup
    {
        /// <summary>
        /// Идентификатор группы.
        /// </summary>
        /// <example>00000000-0000-0000-0000-000000000000</example>
        [XmlAttribute("gID")]
        public string Id { get; set;}

        /// <summary>
        /// Тип группы.
        /// </summary>
        /// <example>1000</example>
        [XmlAttribute]
        public int GroupType { get; set; }
        
        /// <summary>
        /// Наименование группы.
        /// </summary>
        /// <example>Изделие</example>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Конфигурации, затрагиваемые данной группой.
        /// </summary>
        [XmlElement("AffectTo")]
        public AffectTo[] AffectsTo {get; set; }

        /// <summary>
        /// Варианты изделий.
        /// </summary>
        [XmlElement("ChangeVariant")]
        public ChangeVariant[] Variants {get; set;}
    }

    /// <summary>
    /// Refers to a configuration by an identifier that must match one from the ObjectList block.
    /// </summary>
    public class AffectTo
    {
        /// <summary>
        /// 0 конфигурация не первичная
        /// 1 конфигурация первичная, без предков
        /// </summary>
        /// <example>0</example>
        [XmlAttribute]
        public int IsBasic {get; set;}

        /// <summary>
        /// Идентификатор конфигурации из блока ObjectList.
        /// </summary>
        [XmlAttribute("uIDVer")]
        public string VersionId {get; set;}
    }

    /// <summary>
    /// Product variant; its links refer by identifier to links in the ObjectList block.
    /// </summary>
    public class ChangeVariant
    {
        /// <summary>
        /// Идентификатор варианта изделия.
        /// </summary>
        /// <example>00000000-0000-0000-0000-000000000000</example>
        [XmlAttribute("uIDVariant")]
        public string Id {get; set;}

        /// <summary>
        /// Наименование варианта изделия.
        /// </summary>
        [XmlAttribute]
        public string Name {get; set;}

        /// <summary>
        /// имеет значение только на экспорте
        //0 - зависимый вариант
        //1 - базовый вариант
        /// </summary>
        [XmlAttribute]
        public int IsBasic {get; set;}

        /// <summary>
        /// Связи изделия.
        /// </summary>
        [XmlElement("VariantLink")]
        public VariantLink[] Links {get; set;}

        /// <summary>
        /// Идентификатор связи в варианте.
        /// </summary>
        public class VariantLink
        {
            /// <summary>
            /// Идентификатор связи из блока ObjectList.
            /// </summary>
            [XmlAttribute("sIDLink")]
            public string LinkId { get; set;}
        }
    }
}
