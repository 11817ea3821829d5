using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for members of a group. _DESCRIPTION is the only column that may be null here.
    /// </summary>
    internal class DtoCVI_GetGroupUsers
    {
        /// <summary>
        /// IdActor.
        /// </summary>
        [Column]
        public int _ID_ACTOR { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        [ColumnNullable]
        public string _DESCRIPTION { get; set; }

        /// <summary>
        /// Type.
        /// </summary>
        [Column]
        public int _TYPE { get; set; }
    }
}
