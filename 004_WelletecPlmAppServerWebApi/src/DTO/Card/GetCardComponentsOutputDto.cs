/*
 * Single-column result holding a card's components as one string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetCardComponentsOutputDto
{
    [Column("_COMPONENTS")]
    public string Components { get; set; }
}
