/*
 * Holds, in one row, the columns of both GetBOStateAndTypeStates1OutputDto and
 * GetBOStateAndTypeStates2OutputDto: type state id, state id, state name and BO state value.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOStateAndTypeStatesAllOutputDto
{
    [Column("_TYPE_STATE_ID")]
    public int TypeStateId { get; set; }
    [Column("_STATE_ID")]
    public int StateId { get; set; }
    [Column("_STATE_NAME")]
    public string StateName { get; set; }
    [Column("_BO_STATE_VALUE")]
    public string BoStateValue { get; set; }
}
