/*
 * Describes one attachment by URL, name and description, tied to an entity given by an int id and
 * a LetterEntityTypes value.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class NewLetterAttachmentInputDto
{
    public string Url { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int AttachmentEntityId { get; set; }

    public LetterEntityTypes AttachmentEntityType { get; set; }
}
