/*
 * One result row pairing a tool name with a file extension, from the _TOOLNAME and _EXTENSION
 * columns.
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
