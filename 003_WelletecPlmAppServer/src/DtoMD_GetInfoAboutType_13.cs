/*
 * Describes one attribute of a type, with its default, list, flags, copy rules, state and access.
 * Every member uses ColumnAttribute, so none is nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoMD_GetInfoAboutType_13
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
        /// <summary>
        /// _ONLYLISTITEMS, _OBLIGATORY and _SYSTEM are typed int, not bool, so they can hold any
        /// integer rather than just 0 or 1.
        /// </summary>
        [ColumnAttribute]
        public int _ONLYLISTITEMS { get; set; }
        [ColumnAttribute]
        public int _OBLIGATORY { get; set; }
        [ColumnAttribute]
        public int _SYSTEM { get; set; }
        [ColumnAttribute]
        public string _OBJECTATTRIBUTENAME { get; set; }
        [ColumnAttribute]
        public short _COPY_ON_CREATE_VERSION { get; set; }
        [ColumnAttribute]
        public short _COPY_ON_CREATE_COPY { get; set; }
        [ColumnAttribute]
        public int _STATE_ID { get; set; }
        [ColumnAttribute]
        public string _STATE_NAME { get; set; }
        [ColumnAttribute]
        public short _ATTRACCESS { get; set; }
    }
}
