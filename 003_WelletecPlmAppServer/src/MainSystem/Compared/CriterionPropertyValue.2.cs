using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    ///<remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    public enum CriterionPropertyValue
    {
        Тип,

        [XmlEnum("Ключевой атрибут")]
        Ключевойатрибут,

        Идентификатор,

        Версия,

        Состояние
    }
}
