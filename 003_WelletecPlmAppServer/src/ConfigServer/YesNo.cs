namespace Welletec.Plm.AppServer.ConfigServer
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum YesNo
    {
        /// <remarks/>
        Нет,

        /// <remarks/>
        Да,
    }
}
