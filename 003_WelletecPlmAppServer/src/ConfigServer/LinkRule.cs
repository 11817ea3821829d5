namespace Welletec.Plm.AppServer.ConfigServer
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum LinkRule
    {
        [System.Xml.Serialization.XmlEnum("Многие - ко - многим")]
        Многиекомногим,

        [System.Xml.Serialization.XmlEnum("Один - к - одному")]
        Одинкодному,

        [System.Xml.Serialization.XmlEnum("Один - ко - многим")]
        Одинкомногим,

        [System.Xml.Serialization.XmlEnum("Многие - к - одному")]
        Многиекодному,
    }
}
