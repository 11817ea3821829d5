/*
 * Describes one link attribute for types, including its access level, map and copy settings and an
 * override marker, all under ColumnAttribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoMD_GetLinkAttrForTypes2
    {
        [ColumnAttribute]
        public int _ID { get; set; }
        [ColumnAttribute]
        public string _NAME { get; set; }
        [ColumnAttribute]
        public int _ATTRTYPE { get; set; }
        [ColumnAttribute]
        public string _DEFAULT { get; set; }
        [ColumnAttribute]
        public string _LIST { get; set; }
        [ColumnAttribute]
        public int _SYSTEM { get; set; }
        [ColumnAttribute]
        public int _ACCESSLEVEL { get; set; }
        [ColumnAttribute]
        public int _ONLYLISTITEMS { get; set; }
        /// <summary>
        /// _ACCESSLEVEL and _IS_MAP_BO are int here but short in DtoMD_GetLinkAttrsAccess, so
        /// values outside -32768 to 32767 cannot move between the two.
        /// </summary>
        [ColumnAttribute]
        public int _IS_MAP_BO { get; set; }
        [ColumnAttribute]
        public short _ON_CREATE_VERSION { get; set; }
        [ColumnAttribute]
        public short _ON_CREATE_COPY { get; set; }
        [ColumnAttribute]
        public short _ISOVERRIDE { get; set; }
    }
}
