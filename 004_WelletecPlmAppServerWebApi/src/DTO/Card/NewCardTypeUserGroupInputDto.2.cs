/*
 * Input naming a card, a type and a group, all three as nullable strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class NewCardTypeUserGroupInputDto
{
    public string? CardName { get; set; }
    public string? TypeName { get; set; }
    public string? GroupName { get; set; }
}
