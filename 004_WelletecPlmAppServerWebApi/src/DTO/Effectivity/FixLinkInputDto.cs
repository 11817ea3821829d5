/*
 * Input that carries a fixed context id, a link id and a version id together.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class FixLinkInputDto
{
    public int FixedContextId { get; set; }
    public int LinkId { get; set; }
    public int VersionId { get; set; }
}
