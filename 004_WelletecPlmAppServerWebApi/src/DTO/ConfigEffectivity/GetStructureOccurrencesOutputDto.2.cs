/*
 * Output row with an id and a name, tagged with the _ID and _NAME columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetStructureOccurrencesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;
    }
}
