/*
 * Gives topic, body and a LetterAssociationTypes value; ParentId is nullable and stays null when
 * unset.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class NewLetterInputDto
{
    public int? ParentId { get; set; }

    public string Topic { get; set; }

    public string Body { get; set; }

    public LetterAssociationTypes Association { get; set; }
}
