/*
 * Input holding a card's current name and the new name in StNewName.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class RenameCardInputDto
{
    public string? Name { get; set; }
    public string? StNewName { get; set; }
}
