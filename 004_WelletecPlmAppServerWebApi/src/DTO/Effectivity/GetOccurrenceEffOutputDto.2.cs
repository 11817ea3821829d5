/*
 * Describes one eff entry on an occurrence: its id, type id, name, context id and version id, each
 * tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetOccurrenceEffOutputDto
    {
        [Column("_EFF_ID")]
        public int EffId { get; set; }
        [Column("_EFF_TYPE_ID")]
        public int EffTypeId { get; set; }
        [Column("_EFFNAME")]
        public string EffName { get; set; }
        [Column("_CONTEXT_ID")]
        public int ContextId { get; set; }
        [Column("_VERSION_ID")]
        public int VersionID { get; set; }
        /// <summary>
        /// Held as an int rather than a bool, so it carries a number instead of true or false.
        /// </summary>
        [Column("_HAS_ALL_ATTRS")]
        public int HasAllAttrs { get; set; }
    }
}
