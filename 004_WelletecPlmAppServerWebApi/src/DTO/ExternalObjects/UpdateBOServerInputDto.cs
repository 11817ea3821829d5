/*
 * Carries a server's Name and a NewName, together with server, client, version, Options and
 * connection string values.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateBOServerInputDto
{
    public string Name { get; set; }
    public string NewName { get; set; }
    public string Server { get; set; }
    public string Client { get; set; }
    public string Version { get; set; }
    public int Options { get; set; }
    /// <summary>
    /// ConnectionString is the only property marked nullable, so null is an expected value for it.
    /// </summary>
    public string? ConnectionString { get; set; }
}
