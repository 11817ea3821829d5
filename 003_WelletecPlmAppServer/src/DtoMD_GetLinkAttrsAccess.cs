/*
 * Describes one link attribute with its access, parent state and attribute access. Its first
 * eleven member names match DtoMD_GetLinkAttrForTypes2, but it ends with the parent state members
 * and _ATTRACCESS instead of _ISOVERRIDE.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoMD_GetLinkAttrsAccess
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
        /// <summary>
        /// Here _ACCESSLEVEL and _IS_MAP_BO are short, unlike the int members of the same names in
        /// DtoMD_GetLinkAttrForTypes2.
        /// </summary>
        [ColumnAttribute]
        public short _ACCESSLEVEL { get; set; }
        [ColumnAttribute]
        public int _ONLYLISTITEMS { get; set; }
        [ColumnAttribute]
        public short _IS_MAP_BO { get; set; }
        [ColumnAttribute]
        public short _ON_CREATE_VERSION { get; set; }
        [ColumnAttribute]
        public short _ON_CREATE_COPY { get; set; }
        [ColumnAttribute]
        public int _STATE_ID_PARENT { get; set; }
        [ColumnAttribute]
        public string _STATE_NAME_PARENT { get; set; }
        [ColumnAttribute]
        public short _ATTRACCESS { get; set; }
    }
}
