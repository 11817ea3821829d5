/*
 * JSON body for sync-bo-data, whose five fields go to SyncBOData in declaration order.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference;

public class SyncBODataInputDto
{
    public string? TypeName { get; set; }
    public string? ProductName { get; set; }
    public string? VersionNumber { get; set; }
    public int IdVersion { get; set; }
    public int Params { get; set; }
}
