using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for condition groups, keyed by _ENTY_CODE and _ID, together with the handler name.
    /// </summary>
    internal class DtoCVI_GetCondGroup
    {
        /// <summary>
        /// EntyCode.
        /// </summary>
        [Column]
        public int _ENTY_CODE { get; set; }

        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Proxyname.
        /// </summary>
        [Column]
        public string _PROXYNAME { get; set; }
    }
}
