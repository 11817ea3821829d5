/*
 * Input that names one abs link by its integer id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelAbsLinkInputDto
{
    public int AbsLinkId { get; set; }
}
