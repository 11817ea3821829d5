/*
 * Adds an assembly string and an int usage to the shared link fields of BaseLinkDto.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class GroupLinkDto : BaseLinkDto
    {
        [Column("_ASSEMBLY")]
        public string assembly { get; set; }

        [Column("_USAGE")]
        public int usage { get; set; }
    }
}
