/*
 * Row with the id and name of one previous structure state.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class GetPrevStructureStatesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
}
