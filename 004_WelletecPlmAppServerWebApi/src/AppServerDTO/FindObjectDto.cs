/*
 * Holds one search hit: the version id, the link type as a nullable string and an int level.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class FindObjectDto
    {
        [Column("_ID_VERSION")]
        public int idVersion { get; set; }
        [Column("_LINKTYPE")]
        public string? linkType { get; set; }
        [Column("_LEVEL")]
        public int level { get; set; }
    }
}
