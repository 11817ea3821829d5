/*
 * Two-column row of a tool name and a file extension, each bound to its column by a Column
 * attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode6OutputDto
    {
        [Column("_TOOLNAME")]
        public string ToolName { get; set; }

        [Column("_EXTENSION")]
        public string Extension { get; set; }
    }
}
