/*
 * Holds one type row with the nineteen GetTypeListOutputDto properties on the same columns,
 * followed by an abstract value, a type alias and a parent type id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class V3_GetTypeListOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_TYPENAME")]
        public string TypeName { get; set; }

        [Column("_ICON")]
        public byte[] Icon { get; set; }

        [Column("_ATTRNAME")]
        public string AttrName { get; set; }

        [Column("_DEFAULT")]
        public string Default { get; set; }

        [Column("_LIST")]
        public string List { get; set; }

        [Column("_SYSTEM")]
        public int System { get; set; }

        [Column("_DOCUMENT")]
        public int Document { get; set; }

        [Column("_TOOL")]
        public string Tool { get; set; }

        [Column("_CANBEPROJECT")]
        public int CanBeProject { get; set; }

        [Column("_NOVERSIONS")]
        public int NoVersions { get; set; }

        [Column("_EXTENSION")]
        public string Extension { get; set; }

        [Column("_NATIVENAME")]
        public string NativeName { get; set; }

        [Column("_SERVERNAME")]
        public string ServerName { get; set; }

        [Column("_COMOBJECTSERVER")]
        public string ComObjectServer { get; set; }

        [Column("_CANCREATE")]
        public int CanCreate { get; set; }

        [Column("_DEFAULTSTATE")]
        public string DefaultState { get; set; }

        [Column("_CONNECTIONSTRING")]
        public string ConnectionString { get; set; }

        [Column("_STATE_MAPPED")]
        public int StateMapped { get; set; }

        /// <summary>
        /// Abstract is a short, the only 16-bit member in these type lists; every other numeric
        /// value is int.
        /// </summary>
        [Column("_ABSTRACT")]
        public short Abstract { get; set; }

        /// <summary>
        /// Alias reads _TYPE_ALIAS and ParentId reads _PARENT_TYPE_ID. These names differ from the
        /// _ALIAS and _ID_PARENT columns used in GetTypeListWithParents.
        /// </summary>
        [Column("_TYPE_ALIAS")]
        public string Alias { get; set; }

        /// <summary>
        /// ParentId is a non-nullable int with a plain Column attribute, whereas
        /// GetTypeListWithParents holds its parent id as an int? with ColumnNullable.
        /// </summary>
        [Column("_PARENT_TYPE_ID")]
        public int ParentId { get; set; }
    }
}
