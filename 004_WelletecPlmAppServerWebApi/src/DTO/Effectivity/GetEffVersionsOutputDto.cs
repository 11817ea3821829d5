/*
 * One version row: version, type and state ids, product and version text, and an access level.
 * AccessLevel is a plain int here, not the AccessLevels enum used by the linked-object row.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetEffVersionsOutputDto
    {
        [Column("_VERSION_ID")]
        public int VersionId { get; set; }

        [Column("_TYPE_ID")]
        public int TypeId { get; set; }

        [Column("_STATE_ID")]
        public int StateId { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
    }
}
