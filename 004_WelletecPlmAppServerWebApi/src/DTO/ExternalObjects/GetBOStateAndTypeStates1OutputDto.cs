/*
 * Holds a type state id, a state id and the state name; the matching BO state value is carried
 * separately by GetBOStateAndTypeStates2OutputDto.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOStateAndTypeStates1OutputDto
{
    [Column("_TYPE_STATE_ID")]
    public int TypeStateID { get; set; }
    [Column("_STATE_ID")]
    public int StateId { get; set; }
    [Column("_STATE_NAME")]
    public string StateName { get; set; }
}
