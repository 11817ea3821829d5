/*
 * Holds one route row by post: an id, a name, and _TBP_STATE read as the bool CanUse.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

public class GetTypicalRoutesByPostOutputDto
{
    [Column("_TBP_ID")]
    public int Id { get; set; }

    [Column("_TBP_NAME")]
    public string Name { get; set; }

    [Column("_TBP_STATE")]
    public bool CanUse { get; set; }
}
