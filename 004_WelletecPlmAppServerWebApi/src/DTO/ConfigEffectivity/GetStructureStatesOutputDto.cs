/*
 * Row for one structure state with its id and name; IsDefault marks the default state as an
 * integer, not a bool.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class GetStructureStatesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_IS_DEFAULT")]
    public int IsDefault { get; set; }
}
