/*
 * Input for updating a type found by Name: new name, key attribute, flags, icon bytes and state,
 * plus Alias and Description; it matches UpdateTypeInputDto except that it has no ViewerId.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class UpdateTypeExInputDto
{
    public string Name { get; set; }
    
    public string NewName { get; set; }
    
    public string KeyAttr { get; set; }
    
    public bool Abstract { get; set; }
    
    public bool NoVersions { get; set; }
    
    public bool CanBeProject { get; set; }
    
    public byte[] Icon { get; set; }
    
    public string State { get; set; }
    
    public bool UpdateIcon { get; set; }
    
    public string Alias { get; set; }
    
    public string Description { get; set; }
}
