/*
 * One state a version structure can move to, given by id and name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetVersionStructureNextStatesOutputDto
    {
        [Column("_STATE_ID")]
        public int StateId { get; set; }

        [Column("_STATE_NAME")]
        public string StateName { get; set; }
    }
}
