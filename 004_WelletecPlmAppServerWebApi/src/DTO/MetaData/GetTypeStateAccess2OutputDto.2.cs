/*
 * Holds one access row for a type state: id, name, full name, an integer access level beside a
 * maximum access level, and an integer type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetTypeStateAccess2OutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_MAXACCESSLEVEL")]
    public int MaxAccessLevel { get; set; }

    [Column("_TYPE")]
    public int Type { get; set; }
}
