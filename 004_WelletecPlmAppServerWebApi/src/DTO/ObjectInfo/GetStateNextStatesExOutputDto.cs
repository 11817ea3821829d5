/*
 * One state row: the id tagged _ID_STATE and the name tagged _STATE_NAME.
 */
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetStateNextStatesExOutputDto
    {
        [Column("_ID_STATE")]
        public int IdState { get; set; }
        [Column("_STATE_NAME")]
        public string StateName { get; set; }
    }
}
