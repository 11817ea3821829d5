/*
 * Payload carrying only an ArchiveGuid value.
 */
namespace Welletec.Plm.AppServer.Configuration.Dto;

public sealed class ServerTemlateDto
{
    public Guid ArchiveGuid { get; set; }
}
