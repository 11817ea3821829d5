/*
 * Holds one row of a type list: an int id and a type name, an icon as raw bytes, and a mix of
 * string settings and int values for each type. Its nineteen properties reappear, on the same
 * columns, in GetTypeListExOutputDto and V3_GetTypeListOutputDto, which extend this shape.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetTypeListOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_TYPENAME")]
        public string TypeName { get; set; }

        [Column("_ICON")]
        public byte[] Icon { get; set; }

        [Column("_ATTRNAME")]
        public string AttrName { get; set; }

        /// <summary>
        /// Default and DefaultState are both strings, unlike the int-valued members around them.
        /// </summary>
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

        /// <summary>
        /// ConnectionString is just a string taken from its column. The class neither parses it nor
        /// checks it.
        /// </summary>
        [Column("_CONNECTIONSTRING")]
        public string ConnectionString { get; set; }

        [Column("_STATE_MAPPED")]
        public int StateMapped { get; set; }
    }
}
