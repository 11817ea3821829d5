/*
 * Carries only name and description strings; either is null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class UpdateAttachmentInputDto
{
    public string Name { get; set; }

    public string Description { get; set; }
}
