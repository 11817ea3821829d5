/*
 * Holds the fields that link records share: ExplodeLinkDto, GroupLinkDto and LinkDto extend it, so
 * a property added here appears on all three.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class BaseLinkDto
    {
        [Column("_ID_VERSION")]
        public int id { get; set; }

        [Column("_ID_TYPE")]
        public int idType { get; set; }

        [Column("_PRODUCT")]
        public string? product { get; set; }

        [Column("_VERSION")]
        public string? version { get; set; }

        [Column("_ID_STATE")]
        public int idState { get; set; }

        [Column("_ID_LOCK")]
        public int idLock { get; set; }

        [Column("_ACCESSLEVEL")]
        public int accessLevel { get; set; }

        /// <summary>
        /// The quantity bounds are nullable doubles, so null stays distinct from 0.
        /// </summary>
        [Column("_MIN_QUANTITY")]
        public double? minQuantity { get; set; }

        [Column("_MAX_QUANTITY")]
        public double? maxQuantity { get; set; }
    }
}
