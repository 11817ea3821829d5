namespace Welletec.Plm.AppServer.ConfigServer
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum AttrType
    {
        Строка,
        
        [System.Xml.Serialization.XmlEnumAttribute("Целое число")]
        Целоечисло,
        
        [System.Xml.Serialization.XmlEnumAttribute("Действительное число")]
        Действительноечисло,
        
        Дата,
        
        Список,
        
        Текст,
        
        Изображение,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ссылка на версию объекта")]
        Ссылканаверсиюобъекта,
    }
}
