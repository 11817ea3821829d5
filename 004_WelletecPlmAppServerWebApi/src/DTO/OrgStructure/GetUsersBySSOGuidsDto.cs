/*
 * Holds the list of SSO GUIDs whose matching users are requested.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

public sealed class GetUsersBySSOGuidsDto
{
    public List<Guid> SSOGuids { get; set; }
}
