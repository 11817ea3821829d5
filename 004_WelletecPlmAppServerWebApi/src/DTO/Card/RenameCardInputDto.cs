/*
 * Input with a card's current name and the new name to give it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class RenameCardInputDto
{
    public string Name { get; set; }
    
    public string StNewName { get; set; }
}
