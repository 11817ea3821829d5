/*
 * Describes one attribute row with id, name, alias, a system flag, an AttributeTypes kind and two
 * short on-create flags; unlike GetTypeAttrsOutputDto, these flags are bound to the
 * _ON_CREATE_VERSION and _ON_CREATE_COPY columns.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypeAttrsOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALIAS")]
        public string Alias { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_SYSTEM")]
        public short System { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_TYPE_ATTR")]
        public AttributeTypes AttrType { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ON_CREATE_VERSION")]
        public short OnCreateVersion { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ON_CREATE_COPY")]
        public short OnCreateCopy { get; set; }
    }
}
