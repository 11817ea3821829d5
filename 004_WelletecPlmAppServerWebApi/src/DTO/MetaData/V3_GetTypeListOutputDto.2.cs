/*
 * One type-list row with id, type name, icon, attribute name, defaults, document and tool
 * settings, extension, server and connection details, default state and flags, an alias and a
 * parent type id, each mapped by a Column attribute.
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

        /// <summary>
        /// The icon is kept as raw bytes.
        /// </summary>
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

        /// <summary>
        /// CanBeProject, NoVersions, CanCreate and StateMapped are int flags, while Abstract below
        /// is short.
        /// </summary>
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

        /// <summary>
        /// The connection string is passed through as plain text.
        /// </summary>
        [Column("_CONNECTIONSTRING")]
        public string ConnectionString { get; set; }

        [Column("_STATE_MAPPED")]
        public int StateMapped { get; set; }

        [Column("_ABSTRACT")]
        public short Abstract { get; set; }

        /// <summary>
        /// Here the property names differ from their columns: Alias is filled from _TYPE_ALIAS and
        /// ParentId from _PARENT_TYPE_ID.
        /// </summary>
        [Column("_TYPE_ALIAS")]
        public string Alias { get; set; }

        /// <summary>
        /// ParentId is a non-nullable int, so it cannot hold a missing parent as null.
        /// </summary>
        [Column("_PARENT_TYPE_ID")]
        public int ParentId { get; set; }
    }
}
