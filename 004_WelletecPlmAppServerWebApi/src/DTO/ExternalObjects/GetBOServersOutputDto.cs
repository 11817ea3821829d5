/*
 * Holds one BO server row: its name, the server and client names, a version, an Options int and a
 * connection string, each read from the column named in Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOServersOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_NAME")]
    public string Name { get; set; }
    [Column("_SERVER_NAME")]
    public string ServerName { get; set; }
    [Column("_CLIENT_NAME")]
    public string ClientName { get; set; }
    [Column("_SERVER_VERSION")]
    public string ServerVersion { get; set; }
    [Column("_OPTIONS")]
    public int Options { get; set; }
    [Column("_CONNECTIONSTRING")]
    public string ConnectionString { get; set; }
}
