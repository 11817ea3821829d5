/*
 * State row with id, name and an integer IsDefault marker, each tagged with its column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetStructureStatesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_IS_DEFAULT")]
        public int IsDefault { get; set; }
    }
}
