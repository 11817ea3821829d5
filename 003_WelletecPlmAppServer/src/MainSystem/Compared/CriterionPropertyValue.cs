namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum CriterionPropertyValue
    {
        /// <remarks/>
        Тип,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("Ключевой атрибут")]
        Ключевойатрибут,

        /// <remarks/>
        Идентификатор,

        /// <remarks/>
        Версия,

        /// <remarks/>
        Состояние,
    }
}
