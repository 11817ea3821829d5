using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetViewParams.
    /// </summary>
    [XmlRoot(ElementName = "ViewParamsGroupsList")]
    public class GetViewParams2OutputDto
    {
        /// <summary>
        /// Группы параметров представлений.
        /// </summary>
        [XmlElement("ViewParamsGroup")]
        public List<ViewParamsGroupDto> ViewParamsGroup { get; set; } = new();

        /// <summary>
        /// Группа параметров представлений.
        /// </summary>
        public class ViewParamsGroupDto
        {
            /// <summary>
            /// Имя группы параметров представлений.
            /// </summary>
            [XmlAttribute("Name")]
            public string Name { get; set; }

            /// <summary>
            /// Тип группы параметров представлений.
            /// </summary>
            [XmlAttribute("Type")]
            public string Type { get; set; }

            /// <summary>
            /// Параметры представлений.
            /// </summary>
            [XmlElement("ViewParamsItem")]
            public List<ViewParamsItemDto> ViewParamsItem { get; set; } = new();
        }

        /// <summary>
        /// Параметры представлений.
        /// </summary>
        public class ViewParamsItemDto
        {
            /// <summary>
            /// Имя параметра.
            /// </summary>
            [XmlAttribute("Name")]
            public string Name { get; set; }

            /// <summary>
            /// Тип параметра.
            /// </summary>
            [XmlAttribute("Type")]
            public string Type { get; set; }

            /// <summary>
            /// Редактируемость параметра.
            /// </summary>
            [XmlAttribute("Mode")]
            public string Mode { get; set; }

            /// <summary>
            /// Настройки параметра.
            /// </summary>
            [XmlElement("Options")]
            public OptionsDto Options { get; set; }
        }

        /// <summary>
        /// Настройки параметра представлений.
        /// </summary>
        public class OptionsDto
        {
            /// <summary>
            /// Имя параметра представлений экземпляров.
            /// </summary>
            [XmlAttribute("PropertiesType")]
            public string PropertiesType { get; set; }

            /// <summary>
            /// Имя параметра представлений связи.
            /// </summary>
            [XmlAttribute("LinkParamName")]
            public string LinkParamName { get; set; }

            /// <summary>
            /// Тип параметра представлений связи.
            /// </summary>
            [XmlAttribute("LinkParamType")]
            public string LinkParamType { get; set; }

            /// <summary>
            /// Связь от объекта.
            /// </summary>
            [XmlAttribute("LinkParamRevers")]
            public bool LinkParamRevers { get; set; }

            /// <summary>
            /// Параметры представления связи.
            /// </summary>
            [XmlAttribute("LinkViewParams")]
            public string LinkViewParams { get; set; }
        }
    }
}
