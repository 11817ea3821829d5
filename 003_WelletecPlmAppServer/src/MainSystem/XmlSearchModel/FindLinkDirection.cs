namespace Welletec.Plm.AppServer.MainSystem.XmlSearchModel
{
    /// <remarks/>
    public enum FindLinkDirection
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("down")]
        Down,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnum("up")]
        Up,
    }
}
