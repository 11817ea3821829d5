/*
 * Holds the list of SSO GUIDs whose matching units are requested.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

public sealed class GetUnitsBySSOGuidsDto
{
    public List<Guid> SSOGuids { get; set; }
}
