/*
 * Describes a link with its link type, type, product and version, optional quantity bounds, unit
 * and measure ids, and an optional last date.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_Links
    {
        [Column]
        public int _ID_LINK
        {
            get;
            set;
        }

        [Column]
        public string _LINKTYPE
        {
            get;
            set;
        }

        [Column]
        public string _TYPE
        {
            get;
            set;
        }

        [Column]
        public string _PRODUCT
        {
            get;
            set;
        }

        [Column]
        public string _VERSION
        {
            get;
            set;
        }

        /// <summary>
        /// _MIN_QUANTITY and _MAX_QUANTITY are double? with ColumnNullable, so either bound may be
        /// null independently of the other.
        /// </summary>
        [ColumnNullable]
        public double? _MIN_QUANTITY
        {
            get;
            set;
        }

        [ColumnNullable]
        public double? _MAX_QUANTITY
        {
            get;
            set;
        }

        /// <summary>
        /// _ID_UNIT and _ID_MEASURE are strings, not integer ids.
        /// </summary>
        [Column]
        public string _ID_UNIT
        {
            get;
            set;
        }

        [Column]
        public string _ID_MEASURE
        {
            get;
            set;
        }

        [ColumnNullable]
        public DateTime? _LASTDATE
        {
            get;
            set;
        }
    }
}
