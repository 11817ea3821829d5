using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for profiles, with _IS_SYSTEM read as an int flag.
    /// </summary>
    internal class DtoCVI_GetProfiles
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
        /// IsSystem.
        /// </summary>
        [Column]
        public int _IS_SYSTEM { get; set; }
    }
}
