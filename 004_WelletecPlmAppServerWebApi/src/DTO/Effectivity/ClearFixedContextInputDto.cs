/*
 * Input that names one fixed context by its integer id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class ClearFixedContextInputDto
{
    public int FixedContextId { get; set; }
}
