namespace Welletec.Plm.AppServer.ConfigServer
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum AccessLevel
    {
        [System.Xml.Serialization.XmlEnumAttribute("Нет доступа")]
        Нетдоступа,
        
        [System.Xml.Serialization.XmlEnumAttribute("Только чтение")]
        Толькочтение,
        
        [System.Xml.Serialization.XmlEnumAttribute("Чтение/Запись")]
        ЧтениеЗапись,
        
        [System.Xml.Serialization.XmlEnumAttribute("Полный доступ")]
        Полныйдоступ,
    }
}
