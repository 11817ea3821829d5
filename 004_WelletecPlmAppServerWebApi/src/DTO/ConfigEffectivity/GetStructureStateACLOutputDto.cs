/*
 * ACL row for a structure state: the entry's id and name, its access as an integer, and an integer
 * admin flag.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class GetStructureStateACLOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_ACCESS")]
    public int Access { get; set; }
    
    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
}
