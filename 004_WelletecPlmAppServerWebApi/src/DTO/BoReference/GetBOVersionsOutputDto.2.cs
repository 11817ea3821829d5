/*
 * One row of the get-bo-versions result, each property filled from its named column, e.g.
 * _ID_VERSION into IdVersion.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference;

public class GetBOVersionsOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; } 
        
    [Column("_PRODUCT")]
    public string? Product { get; set; } 
        
    [Column("_VERSION")]
    public string? Version { get; set; } 
        
    [Column("_LOCKID")]
    public int LockId { get; set; }
}
