/*
 * Holds three integers, each tagged with a Column attribute string: _INID, _INIDPARENT and _SIGN.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DeleteTaskOutputDto
    {
        [Column("_INID")]         public int Id { get; set; }
        [Column("_INIDPARENT")]   public int IdParent { get; set; }
        [Column("_SIGN")]         public int Sign { get; set; }
    }
}
