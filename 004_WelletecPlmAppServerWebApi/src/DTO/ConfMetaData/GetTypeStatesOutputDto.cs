/*
 * Describes one state attached to a type, with TypeStateId from _TYPE_STATE_ID kept apart from the
 * state's own Id, plus name, alias, a versioning flag, inheritance and the roles allowed to sign
 * as an AllowedSignRoleTypes value.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeStatesOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_TYPE_STATE_ID")]
        public int TypeStateId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALIAS")]
        public string Alias { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_VERSIONING")]
        public short IsVersioning { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_INHERITED")]
        public int Inherited { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALLOWEDSIGNROLES")]
        public AllowedSignRoleTypes AllowedSignRoles { get; set; }
    }
}
