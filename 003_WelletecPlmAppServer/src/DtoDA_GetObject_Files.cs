/*
 * Holds a file's name, local name, long CRC and an optional last date as Column-tagged
 * auto-properties.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_Files
    {
        [Column]
        public string _NAME
        {
            get;
            set;
        }

        [Column]
        public string _LOCALNAME
        {
            get;
            set;
        }

        [Column]
        public long _CRC
        {
            get;
            set;
        }

        /// <summary>
        /// A nullable DateTime paired with ColumnNullable, so it may be null.
        /// </summary>
        [ColumnNullable]
        public DateTime? _LASTDATE
        {
            get;
            set;
        }
    }
}
