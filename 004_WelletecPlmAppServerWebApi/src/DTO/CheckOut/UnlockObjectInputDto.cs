/*
 * Unlock input: type, product and version-number names, alongside a numeric version id and an
 * integer Params.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class UnlockObjectInputDto
{
    public string TypeName { get; set; }
    
    public string ProductName { get; set; }
    
    public string VersionNumber { get; set; }
    
    public int IdVersion { get; set; }
    
    public int Params { get; set; }
}
