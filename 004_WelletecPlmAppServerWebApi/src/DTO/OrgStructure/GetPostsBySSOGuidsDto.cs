/*
 * Holds the list of SSO GUIDs whose matching posts are requested.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

public sealed class GetPostsBySSOGuidsDto
{
    public List<Guid> SSOGuids { get; set; }
}
