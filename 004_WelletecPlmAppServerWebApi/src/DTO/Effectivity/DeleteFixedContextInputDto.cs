/*
 * Input that names one fixed context by its integer id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DeleteFixedContextInputDto
{
    public int FixedContextId { get; set; }
}
