/*
 * Request to create a batch; the id, name and idle lifetime are all optional.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class CreateBatchDto
{
    public Guid? Id { get; set; }

    public string? Name { get; set; }

    public TimeSpan? IdleLifetime { get; set; }
}
