/*
 * Holds one file name template: a display caption and its template text.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.IniConfig.Dto;

public class FNTemplate
{
    public string Caption { get; set; }
    public string Template { get; set; }
    
    public FNTemplate()
    {
    }
}
