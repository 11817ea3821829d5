/*
 * Request body naming a route, plus an optional author role, subject and body text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class AttachLetterToProcessInputDto
{
    public int RouteId { get; set; }
    public int? AuthorRoleId { get; set; }
    public string? MessageSubject { get; set; }
    public string? MessageBody { get; set; }
}
