/*
 * Carries the type name, the server name and the node string for a server bound to a type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateServerToTypeBound3InputDto
{
    public string TypeName { get; set; }
    public string ServerName { get; set; }
    public string Node { get; set; }
}
