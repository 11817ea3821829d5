/*
 * Holds a single BO state value, read from the _BO_STATE_VALUE column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOStateAndTypeStates2OutputDto
{
    [Column("_BO_STATE_VALUE")]
    public string BoStateValue { get; set; }
}
