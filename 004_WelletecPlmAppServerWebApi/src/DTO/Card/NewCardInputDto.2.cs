/*
 * Input for a card: its name and components text, both nullable.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class NewCardInputDto
{
    public string? Name { get; set; }
    public string? TxtComponents { get; set; }
}
