/*
 * Input linking a user group to a card and a type by their names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class NewCardTypeUserGroupInputDto
{
    public string CardName { get; set; }
    
    public string TypeName { get; set; }
    
    public string GroupName { get; set; }
}
