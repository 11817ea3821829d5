/*
 * Sign role row. SignRoleDto maps the same four columns but reads _IS_SINGLE as a bool, while here
 * it stays an int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public class GetSignRolesByUserOutputDto
    {
        [Column("_ROLE_ID")]
        public int RoleId { get; set; }

        [Column("_ROLE")]
        public string Role { get; set; }

        [Column("_ICON")]
        public byte[] Icon { get; set; }

        [Column("_IS_SINGLE")]
        public int IsSingle { get; set; }
    }
}
