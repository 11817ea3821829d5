/*
 * Output row pairing a ToolName with a file Extension, tagged _TOOLNAME and _EXTENSION.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeToolsOutputDto
    {
        [Column("_TOOLNAME")]
        public string ToolName { get; set; } = null!;

        [Column("_EXTENSION")]
        public string Extension { get; set; } = null!;
    }
}
