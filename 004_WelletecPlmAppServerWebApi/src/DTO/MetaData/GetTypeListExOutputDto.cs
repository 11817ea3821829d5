/*
 * Holds one type row with the same nineteen properties and columns as GetTypeListOutputDto, plus a
 * Node string read from the _NODE column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetTypeListExOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_TYPENAME")]
        public string TypeName { get; set; }

        /// <summary>
        /// Icon is kept as a raw byte array, with no decoding done here.
        /// </summary>
        [Column("_ICON")]
        public byte[] Icon { get; set; }

        [Column("_ATTRNAME")]
        public string AttrName { get; set; }

        /// <summary>
        /// Default is a string here, not a bool, so it carries whatever text the _DEFAULT column
        /// holds.
        /// </summary>
        [Column("_DEFAULT")]
        public string Default { get; set; }

        [Column("_LIST")]
        public string List { get; set; }

        /// <summary>
        /// System, Document, CanBeProject, NoVersions, CanCreate and StateMapped are all int
        /// values, not bool.
        /// </summary>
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
        /// Node is the only member this class adds to the GetTypeListOutputDto shape.
        /// </summary>
        [Column("_NODE")]
        public string Node { get; set; }
    }
}
