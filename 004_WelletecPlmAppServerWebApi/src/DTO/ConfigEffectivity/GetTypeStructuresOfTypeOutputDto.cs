/*
 * Row for one structure of a type: id, name, an integer basic flag, the id of its default state
 * and an integer access value for that default state.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class GetTypeStructuresOfTypeOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_IS_BASIC")]
    public int IsBasic { get; set; }

    [Column("_ID_DEFAULT_STATE")]
    public int IdDefaultState { get; set; }
    
    [Column("_ACCESS_DEF_STATE")]
    public int AccessDefState { get; set; }
}
