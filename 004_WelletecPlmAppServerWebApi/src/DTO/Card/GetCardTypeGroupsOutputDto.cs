/*
 * Result row with the id and name of a card type group.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetCardTypeGroupsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }
}
