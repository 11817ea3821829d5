/*
 * Holds one pairing of a state with a BO state, both as strings read from _STATE and _BO_STATE.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetClassStateBOStatesOutputDto
{
    [Column("_STATE")]
    public string State { get; set; }
    [Column("_BO_STATE")]
    public string BoState { get; set; }

}
