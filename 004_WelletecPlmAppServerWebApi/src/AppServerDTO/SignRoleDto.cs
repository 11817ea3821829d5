/*
 * Describes one sign role: an id, a nullable name, optional icon bytes and a bool isSingle flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class SignRoleDto
    {
        [Column("_ROLE_ID")]
        public int roleId { get; set; }
        [Column("_ROLE")]
        public string? role { get; set; }
        [Column("_ICON")]
        public byte[]? icon { get; set; }
        [Column("_IS_SINGLE")]
        public bool isSingle { get; set; }
    }
}
