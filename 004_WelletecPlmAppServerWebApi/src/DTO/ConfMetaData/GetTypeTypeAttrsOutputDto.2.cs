/*
 * Attribute row for a type-to-type pairing: id, name, alias, a System field, the attribute kind
 * and two copy fields, each tagged with its column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypeAttrsOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_ALIAS")]
        public string Alias { get; set; } = null!;

        [Column("_SYSTEM")]
        public short System { get; set; }

        /// <summary>
        /// The _TYPE_ATTR value is held as the AttributeTypes enum rather than a raw number.
        /// </summary>
        [Column("_TYPE_ATTR")]
        public AttributeTypes AttrType { get; set; }

        [Column("_ON_CREATE_VERSION")]
        public short OnCreateVersion { get; set; }

        [Column("_ON_CREATE_COPY")]
        public short OnCreateCopy { get; set; }
    }
}
