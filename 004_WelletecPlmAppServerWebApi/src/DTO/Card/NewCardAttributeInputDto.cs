/*
 * Input adding an attribute to the card named CardName, with its component text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class NewCardAttributeInputDto
{
    public string CardName { get; set; }
    
    public string StAttrName { get; set; }
    
    public string TxtComponent { get; set; }
}
