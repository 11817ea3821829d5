/*
 * Input naming a card and a type to remove all user groups from.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class DelCardTypeAllUsergroupInputDto
{
    public string CardName { get; set; }
    
    public string TypeName { get; set; }
}
