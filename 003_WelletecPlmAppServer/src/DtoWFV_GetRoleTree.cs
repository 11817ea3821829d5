/*
 * Holds twenty properties: eight tagged [Column] and twelve tagged [ColumnNullable]. Six of the
 * nullable ones, _USERNAME, _PHONE, _WEBPAGE, _CODE, _DESCRIPTION and _PATH, are strings whose
 * type is the same under either tag. The other six nullable ones are int?, DateTime? or Guid?,
 * which is why System is imported.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetRoleTree
    {
        /// <summary>
        /// The first four properties match DtoGetRoleTree's _PARENT, _ID, _NAME and _TYPE in name,
        /// type and tag.
        /// </summary>
        [Column]
        public int _PARENT { get; set; }
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _TYPE { get; set; }
        [ColumnNullable]
        public string _USERNAME { get; set; }
        [Column]
        public string _FULLNAME { get; set; }
        [Column]
        public string _MAIL { get; set; }
        [ColumnNullable]
        public int? _LIMITDURATION { get; set; }
        [ColumnNullable]
        public DateTime? _DATEBEFORE { get; set; }
        [ColumnNullable]
        public DateTime? _DATEAFTER { get; set; }
        [ColumnNullable]
        public int? _STATUS { get; set; }
        [ColumnNullable]
        public string _PHONE { get; set; }
        [ColumnNullable]
        public string _WEBPAGE { get; set; }
        [ColumnNullable]
        public string _CODE { get; set; }
        [ColumnNullable]
        public string _DESCRIPTION { get; set; }
        [ColumnNullable]
        public int? _LEADER { get; set; }
        [ColumnNullable]
        public string _PATH { get; set; }
        /// <summary>
        /// Both of these are plain ints under [Column], so each reads 0 when it is not set.
        /// </summary>
        [Column]
        public int _CAN_CREATE_REPL { get; set; }
        [Column]
        public int _IS_REPL_POSITION { get; set; }
        [ColumnNullable]
        public Guid? _SSO_GUID { get; set; }
    }
}
