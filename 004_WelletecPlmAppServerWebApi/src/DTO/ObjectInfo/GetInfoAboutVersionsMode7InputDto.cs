/*
 * Input shapes for mode 7 version lookups by type name, product name and version number, plus a
 * version id. The V3 form declares the same strings as non-nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetInfoAboutVersionsMode7InputDto
{
    public string? TypeName { get; set; }
    public string? ProductName { get; set; }
    public string? VersionNumber { get; set; }
    public int VersionId { get; set; }
}

public class V3_GetInfoAboutVersionsMode7InputDto
{
    public string TypeName { get; set; }
    public string ProductName { get; set; }
    public string VersionNumber { get; set; }
    public int VersionId { get; set; }
}
