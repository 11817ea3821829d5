/*
 * One occurrence in a version structure: occurrence and main ids, current and original product
 * text, type, document flag, link type, quantity range and unit. Only a unit id is kept; the
 * measure comes as a name without its id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetVersionStructureOutputDto
    {
        [Column("_OCCURRENCE_ID")]
        public int OccurrenceId { get; set; }

        [Column("_MAIN_ID")]
        public int MainId { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_ORIGINAL_PRODUCT")]
        public string OriginalProduct { get; set; }

        [Column("_TYPE_ID")]
        public int TypeId { get; set; }

        [Column("_TYPE_NAME")]
        public string TypeName { get; set; }

        [Column("_DOCUMENT")]
        public int Document { get; set; }

        [Column("_LINK_TYPE_ID")]
        public int LinkTypeId { get; set; }

        /// <summary>
        /// Nullable, so either bound of the range can be held as null instead of 0.
        /// </summary>
        [Column("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [Column("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }

        [Column("_UNIT")]
        public string Unit { get; set; }

        [Column("_MEASURE")]
        public string Measure { get; set; }
    }
}
