using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for document handlers. _CONTENT holds raw binary content. _ID_CONDITIONS is null when no
    /// condition applies, and the three _CAN_ flags are ints.
    /// </summary>
    internal class DtoCVI_GetProxies
    {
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
        /// Module.
        /// </summary>
        [Column]
        public string _MODULE { get; set; }

        /// <summary>
        /// IdConditions.
        /// </summary>
        [ColumnNullable]
        public int? _ID_CONDITIONS { get; set; }

        /// <summary>
        /// Content.
        /// </summary>
        [Column]
        public byte[] _CONTENT { get; set; }

        /// <summary>
        /// CanCreate.
        /// </summary>
        [Column]
        public int _CAN_CREATE { get; set; }

        /// <summary>
        /// CanOpen.
        /// </summary>
        [Column]
        public int _CAN_OPEN { get; set; }

        /// <summary>
        /// CanRead.
        /// </summary>
        [Column]
        public int _CAN_READ { get; set; }
    }
}
