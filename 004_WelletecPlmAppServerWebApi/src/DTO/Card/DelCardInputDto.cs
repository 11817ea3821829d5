/*
 * Input holding the name of the card to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class DelCardInputDto
{
    public string Name { get; set; }
}
