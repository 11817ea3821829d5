/*
 * Carries one row of a tool name and a file extension, both nullable strings.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutTypeMode6OutputDto
{
    [Column("_TOOLNAME")]
    public string? ToolName { get; set; }

    [Column("_EXTENSION")]
    public string? Extension { get; set; }
}
