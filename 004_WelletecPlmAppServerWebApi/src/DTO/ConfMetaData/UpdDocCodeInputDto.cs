/*
 * Input replacing a document code and name: the old pair identifies the entry, and the new pair
 * replaces it, for TypeName.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class UpdDocCodeInputDto
{
    public string OldCode { get; set; }
    
    public string OldName { get; set; }
    
    public string NewCode { get; set; }
    
    public string NewName { get; set; }
    
    public string TypeName { get; set; }
}
