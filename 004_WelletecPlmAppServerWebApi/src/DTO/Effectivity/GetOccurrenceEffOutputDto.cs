/*
 * One effectivity of an occurrence with its type, context and version ids. The name column is
 * _EFFNAME rather than _EFF_NAME as elsewhere, and HasAllAttrs is an int flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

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

        [Column("_HAS_ALL_ATTRS")]
        public int HasAllAttrs { get; set; }
    }
}
