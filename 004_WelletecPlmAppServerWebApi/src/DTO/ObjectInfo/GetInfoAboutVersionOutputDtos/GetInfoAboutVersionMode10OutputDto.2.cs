/*
 * One mode 10 row: a version id, a link type name and an integer level, each from its named
 * column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode10OutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_LINKTYPE")]
    public string? LinkType { get; set; }

    [Column("_LEVEL")]
    public int Level { get; set; }
}
