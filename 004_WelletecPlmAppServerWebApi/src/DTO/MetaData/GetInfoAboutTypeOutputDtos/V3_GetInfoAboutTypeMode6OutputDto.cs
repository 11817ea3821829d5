/*
 * One result row pairing a tool name with a file extension, from _TOOLNAME and _EXTENSION.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class V3_GetInfoAboutTypeMode6OutputDto
    {
        [Column("_TOOLNAME")]
        public string ToolName { get; set; }
        [Column("_EXTENSION")]
        public string Extension { get; set; }
    }
    
}
