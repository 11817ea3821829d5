/*
 * Carries template content as a raw byte array, which is null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class SetTaskTemplatesContentInputDto
{
    public byte[] Content { get; set; }
}
