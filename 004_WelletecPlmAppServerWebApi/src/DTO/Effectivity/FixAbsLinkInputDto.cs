/*
 * Input that carries a fixed context id, an abs link id and a version id together.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class FixAbsLinkInputDto
{
    public int FixedContextId { get; set; }
    public int AbsLinkId { get; set; }
    public int VersionId { get; set; }
}
