/*
 * Card list row with id, name and the card's components as one string from _COMPONENTS.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetAllCardsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_COMPONENTS")]
    public string Components { get; set; }
}
