/*
 * Same properties as DtoDA_GetObject_Attrs plus a leading integer _ID_LINK, so the attribute
 * values sit beside a link id.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_LinkAttrs
    {
        [Column]
        public int _ID_LINK
        {
            get;
            set;
        }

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
        /// Only _LASTDATE is tagged ColumnNullable; it is DateTime? and may be null.
        /// </summary>
        [ColumnNullable]
        public DateTime? _LASTDATE
        {
            get;
            set;
        }
    }
}
