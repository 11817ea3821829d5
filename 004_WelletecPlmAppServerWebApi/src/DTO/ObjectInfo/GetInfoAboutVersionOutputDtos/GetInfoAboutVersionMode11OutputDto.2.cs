/*
 * One mode 11 row with a name, a full name, current and maximum access levels and an is-group
 * flag. All of the last three are plain ints rather than enums.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode11OutputDto
{
    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_MAXACCESSLEVEL")]
    public int MaxAccessLevel { get; set; }

    [Column("_IS_GROUP")]
    public int IsGroup { get; set; }
}
