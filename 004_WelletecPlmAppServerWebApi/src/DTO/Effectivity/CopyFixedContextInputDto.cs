/*
 * Input that carries only the id of the source fixed context.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class CopyFixedContextInputDto
{
    public int SourceFixedContextId { get; set; }
}
