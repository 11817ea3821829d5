/*
 * Input that carries a type name, a server name and a node, all as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateServerToTypeBound3InputDto
{
    public string TypeName { get; set; }
    public string ServerName { get; set; }
    public string Node { get; set; }
}
