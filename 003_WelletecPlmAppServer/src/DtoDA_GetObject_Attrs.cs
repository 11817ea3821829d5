/*
 * Holds one attribute's name, integer type, string value, byte[] image and string unit id, plus an
 * optional last date.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_Attrs
    {
        [Column]
        public string _NAME
        {
            get;
            set;
        }

        [Column]
        public int _ATTRTYPE
        {
            get;
            set;
        }

        [Column]
        public string _VALUE
        {
            get;
            set;
        }

        [Column]
        public byte[] _IMAGE
        {
            get;
            set;
        }

        [Column]
        public string _ID_UNIT
        {
            get;
            set;
        }

        /// <summary>
        /// DateTime? tagged ColumnNullable, so _LASTDATE can be null; check HasValue before using
        /// it.
        /// </summary>
        [ColumnNullable]
        public DateTime? _LASTDATE
        {
            get;
            set;
        }
    }
}
