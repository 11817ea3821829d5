/*
 * Access rights levels with values rising from No (0) to Full (3), written to XML as lowercase
 * words.
 */
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// Уровень прав доступа
    /// </summary>
    public enum RightsLevel
    {
        [XmlEnum("no")]
        No = 0,

        [XmlEnum("read")]
        Read = 1,

        [XmlEnum("write")]
        Write = 2,

        [XmlEnum("full")]
        Full = 3
    }
}
