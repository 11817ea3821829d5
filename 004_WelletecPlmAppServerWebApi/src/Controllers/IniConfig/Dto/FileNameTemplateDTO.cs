/*
 * Wraps the list of file name templates returned to the client.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.IniConfig.Dto;

public class FileNameTemplateDTO
{
    public List<FNTemplate> Templates { get; set; }
    
    public FileNameTemplateDTO()
    {
    }
    
}
