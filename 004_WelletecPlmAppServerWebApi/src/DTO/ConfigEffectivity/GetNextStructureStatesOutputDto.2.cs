/*
 * Row with a transition id and a state's id and name, each tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetNextStructureStatesOutputDto
    {
        [Column("_ID_TRANSITION")]
        public int IdTransition { get; set; }

        [Column("_ID_STATE")]
        public int IdState { get; set; }

        [Column("_NAME_STATE")]
        public string NameState { get; set; } = null!;
    }
}
