/*
 * Holds one user or group row with an id, a name, a full name and an integer _IS_ADMIN column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetUserGroupListOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
}
