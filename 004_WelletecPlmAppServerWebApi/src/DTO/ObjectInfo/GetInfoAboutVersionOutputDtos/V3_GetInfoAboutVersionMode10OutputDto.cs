/*
 * V3 mode 10 row holding the same version id, link type and level columns as the mode 10 row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class V3_GetInfoAboutVersionMode10OutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_LINKTYPE")]
    public string? LinkType { get; set; }

    [Column("_LEVEL")]
    public int Level { get; set; }
}
