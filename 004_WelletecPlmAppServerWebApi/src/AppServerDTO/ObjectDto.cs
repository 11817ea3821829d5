/*
 * Extends ProjectDto with a link id and a link type id, plus nullable min and max quantities.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class ObjectDto : ProjectDto
    {
        [Column("_ID_LINK")]
        public int idLink { get; set; }

        [Column("_ID_LINKTYPE")]
        public int idLinkType { get; set; }

        [Column("_MIN_QUANTITY")]
        public double? minQuantity { get; set; }

        [Column("_MAX_QUANTITY")]
        public double? maxQuantity { get; set; }
    }
}
