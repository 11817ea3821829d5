/*
 * Input for a new card: its name and components text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class NewCardInputDto
{
    public string Name { get; set; }
    
    public string TxtComponents { get; set; }
}
