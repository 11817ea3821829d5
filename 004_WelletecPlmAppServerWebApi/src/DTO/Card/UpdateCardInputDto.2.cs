/*
 * Input holding a current name, a nullable new name and components text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class UpdateCardInputDto
{
    public string? Name { get; set; }
    public string? NewName { get; set; }
    public string? TxtComponents { get; set; }
}
