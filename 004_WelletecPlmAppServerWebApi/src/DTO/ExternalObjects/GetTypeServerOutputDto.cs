/*
 * Holds the server bound to a type: its name, the server and client names, an Options int, the
 * connection string and a node string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetTypeServerOutputDto
{
    [Column("_NAME")]
    public string Name { get; set; }
    [Column("_SERVER_NAME")]
    public string ServerName { get; set; }
    /// <summary>
    /// ClinetName is the property that carries the _CLIENT_NAME column, and code that reads the
    /// client name uses this spelling.
    /// </summary>
    [Column("_CLIENT_NAME")]
    public string ClinetName { get; set; }
    [Column("_OPTIONS")]
    public int Options { get; set; }
    [Column("_CONNECTIONSTRING")]
    public string ConnectionString { get; set; }
    [Column("_NODE")]
    public string Node { get; set; }
}
