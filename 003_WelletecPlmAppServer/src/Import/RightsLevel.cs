namespace Welletec.Plm.AppServer.Import
{
    /// <remarks/>
    public enum RightsLevel
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("no")]
        No,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("read")]
        Read,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("write")]
        Write,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("full")]
        Full,
    }
}
