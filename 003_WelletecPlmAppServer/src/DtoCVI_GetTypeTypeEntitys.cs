/*
 * Holds a string _ID_MEASURE, a name and a short _DEFAULT, all tagged [Column]; unlike the int ids
 * in the other holders, this id is text.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetTypeTypeEntitys
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public string _ID_MEASURE { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Default.
        /// </summary>
        [Column]
        public short _DEFAULT { get; set; }
    }
}
