/*
 * Input naming the card, the type and the one user group to remove.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class DelCardTypeUsergroupInputDto
{
    public string CardName { get; set; }
    
    public string TypeName { get; set; }
    
    public string GroupName { get; set; }
}
