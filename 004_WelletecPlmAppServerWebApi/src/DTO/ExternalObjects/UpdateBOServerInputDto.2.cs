/*
 * Input that identifies a server entry by Name and carries NewName. It also holds the server,
 * client and version text, an integer Options value and a connection string.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateBOServerInputDto
{
    public string Name { get; set; }
    public string NewName { get; set; }
    public string Server { get; set; }
    public string Client { get; set; }
    public string Version { get; set; }
    public int Options { get; set; }
    public string ConnectionString { get; set; }
}
