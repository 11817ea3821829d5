using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.ConfigServer
{
    ///<remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    public enum LinkRule
    {
        [XmlEnum("Многие - ко - многим")]
        Многиекомногим,

        [XmlEnum("Один - к - одному")]
        Одинкодному,

        [XmlEnum("Один - ко - многим")]
        Одинкомногим,

        [XmlEnum("Многие - к - одному")]
        Многиекодному
    }
}
