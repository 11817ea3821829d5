/*
 * Input naming the card whose attributes are all to be deleted.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class DelCardAllAttrInputDto
{
    public string Name { get; set; }
}
