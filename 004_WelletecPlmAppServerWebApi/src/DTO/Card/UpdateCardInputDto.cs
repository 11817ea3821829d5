/*
 * Input locating a card by Name and setting its new name and components.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class UpdateCardInputDto
{
    public string Name { get; set; }
    
    public string NewName { get; set; }
    
    public string TxtComponents { get; set; }
}
