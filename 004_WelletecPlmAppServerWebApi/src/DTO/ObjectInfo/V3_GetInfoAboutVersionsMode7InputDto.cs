/*
 * Identifies a version by its type, product and version names together with a version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetInfoAboutVersionsMode7InputDto
{
    public string? TypeName { get; set; }
    public string? ProductName { get; set; }
    public string? VersionNumber { get; set; }
    public int VersionId { get; set; }
}
