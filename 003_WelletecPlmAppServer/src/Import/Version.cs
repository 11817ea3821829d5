using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// One version (configuration) of an object as it appears in the import XML.
    /// </summary>
    public class Version
    {
        [XmlAttribute]
        public string Number { get; set; }
        /// <summary>
        /// Состояние версии.
        /// </summary>
        [XmlAttribute]
        public string State { get; set; }
        
        /// <summary>
        /// Дата создания версия.
        /// </summary>
        [XmlAttribute]
        public string CreateDate { get; set; }
        
        /// <summary>
        /// Идентификатор конфигурации.
        /// </summary>
        [XmlAttribute("uID")]
        public string Id { get; set; }

        /// <summary>
        /// Идентификатор родительской конфигурации
        /// </summary>
        [XmlAttribute("ParentID")]
        public string ParentId { get; set; }

        /// <summary>
        /// Идентификатор объекта (Идентификатор объекта указывается для NoReference архива).
        /// </summary>
        [XmlAttribute("GUID")]
        public string Guid { get; set; }


        /// <summary>
        /// Server name stays a raw string; it is not validated here.
        /// </summary>
        [XmlAttribute]
        public string Server { get; set; }
        
        [XmlAttribute]
        public string ObjectClass { get; set; }
        
        [XmlElement("Attribute")]
        public Attribute[] Attributes { get; set; }

        /// <summary>
        /// Файлы в составе чертежа
        /// </summary>
        [XmlElement("File")]
        public FileVersion[] Files { get; set; }

        /// <summary>
        /// Rights are wrapped in a Rights element; the child tag name (User, Role, Department)
        /// picks the concrete subclass, so a new kind needs another XmlArrayItem here.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("User", typeof(UserRights))]
        [XmlArrayItem("Role", typeof(RoleRights))]
        [XmlArrayItem("Department", typeof(DepartmentRights))]
        public VersionRights[] Rights {get;set;}

        [XmlElement("VersionConfig")]
        public VersionConfig[] Configs { get; set; }
    }
}
