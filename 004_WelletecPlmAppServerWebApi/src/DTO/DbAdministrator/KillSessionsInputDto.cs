/*
 * Request body that lists session identifiers as strings, while activity rows carry SessionId as a
 * Guid.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator
{
    public class KillSessionsInputDto
    {
        public List<string> SessionIds { get; set; }
    }

}
