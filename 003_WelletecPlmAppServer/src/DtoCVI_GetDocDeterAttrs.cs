/*
 * Pairs an int attribute id with two strings, a type and an attribute, as [Column]-tagged
 * auto-properties; the id is 0 until set.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetDocDeterAttrs
    {
        /// <summary>
        /// IdTypeattr.
        /// </summary>
        [Column]
        public int _ID_TYPEATTR { get; set; }

        /// <summary>
        /// Type.
        /// </summary>
        [Column]
        public string _TYPE { get; set; }

        /// <summary>
        /// Attr.
        /// </summary>
        [Column]
        public string _ATTR { get; set; }
    }
}
