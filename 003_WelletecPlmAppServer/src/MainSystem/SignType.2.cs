using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Тип подписи
    /// </summary>
    public enum SignType
    {
        /// <summary>
        /// Implicit values: Strong is 0, Simple is 1.
        /// </summary>
        Strong,
        Simple
    }
}
