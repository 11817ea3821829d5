using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace Welletec.Plm.AppServer.MainSystem.XmlSearchModel
{
    /// <summary>
    /// Текущая операция, со списком, полученным в результате найденных объектов
    /// </summary>
    public enum FindResultOperation
    {
        /// <remarks/>
        [XmlEnum("")]
        None,

        /// <remarks/>
        [XmlEnum("union")]
        Union,

        /// <remarks/>
        [XmlEnum("minus")]
        Minus,

        /// <remarks/>
        [XmlEnum("intersect")]
        Intersect,

        /// <remarks/>
        [XmlEnum("minuscontext")]
        MinusContext
    }
}
