/*
 * A role with the same id and name columns as GetSignRolesForGroupOutputDto, plus a byte-array
 * icon and an IsSingle short.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetSignRolesOutputDto
{
    [Column("_ROLE_ID")]
    public int RoleId { get; set; }

    [Column("_ROLE")]
    public string Role { get; set; }

    [Column("_ICON")]
    public byte[] Icon { get; set; }

    [Column("_IS_SINGLE")]
    public short IsSingle { get; set; }
}
