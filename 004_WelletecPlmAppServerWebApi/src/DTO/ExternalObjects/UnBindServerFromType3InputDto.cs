/*
 * Carries the type name and the server name to unbind from it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UnBindServerFromType3InputDto
{
    public string TypeName { get; set; }
    public string ServerName { get; set; }
}
