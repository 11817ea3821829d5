/*
 * Holds a tool name and a file extension, each tied to a mapped column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeToolsOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_TOOLNAME")]
        public string ToolName { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_EXTENSION")]
        public string Extension { get; set; }
    }
}
