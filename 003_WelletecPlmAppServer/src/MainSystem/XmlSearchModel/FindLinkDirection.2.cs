using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace Welletec.Plm.AppServer.MainSystem.XmlSearchModel
{
    /// <summary>
    /// Направление ссылки
    /// </summary>
    public enum FindLinkDirection
    {
        /// <remarks/>
        [XmlEnum("down")]
        Down,

        /// <remarks/>
        [XmlEnum("up")]
        Up
    }
}
