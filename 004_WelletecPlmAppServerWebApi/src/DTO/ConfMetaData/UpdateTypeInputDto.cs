using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

/// <summary>
/// Input for updating a type found by Name, covering the rename, the key attribute, the abstract,
/// no-versions and can-be-project flags, icon bytes with an UpdateIcon switch, the state and a
/// viewer id.
/// </summary>
public class UpdateTypeInputDto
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
    
    public int ViewerId { get; set; }
}
