namespace Welletec.Plm.AppServer.MainSystem.XmlSearchModel
{
    /// <remarks/>
    public enum FindResultOperation
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("")]
        None,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("union")]
        Union,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("minus")]
        Minus,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("intersect")]
        Intersect,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("minuscontext")]
        MinusContext,
    }
}
