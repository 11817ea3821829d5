/*
 * Access row with id, name, an integer Access level and an integer IsAdmin field, each tagged with
 * its column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetStructureStateACLOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_ACCESS")]
        public int Access { get; set; }

        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }
    }
}
