/*
 * Holds the list of SSO GUIDs whose matching roles are requested.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

public sealed class GetRolesBySSOGuidsDto
{
    public List<Guid> SSOGuids { get; set; }
}
