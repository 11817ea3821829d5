/*
 * Adds a link id and a string unit id to BaseLinkDto; LinkedFastDto builds on it.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class LinkDto : BaseLinkDto
    {
        [Column("_ID_LINK")]
        public int idLink { get; set; }

        [Column("_ID_UNIT")]
        public string idUnit { get; set; }

    }
}
