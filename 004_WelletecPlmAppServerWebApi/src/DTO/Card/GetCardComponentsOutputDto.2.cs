/*
 * Holds only the components string from the _COMPONENTS column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetCardComponentsOutputDto
{
    [Column("_COMPONENTS")] public string? Components { get; set; }
}
