/*
 * Card row with id, name and a components string, each filled from its named column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetAllCardsOutputDto
{

    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_COMPONENTS")]
    public string? Components { get; set; }
}
