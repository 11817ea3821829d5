/*
 * Lists version ids for a bulk kill, with one integer Parameters value for the whole list.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class KillVersionsInputDto
    {
        public List<int> Ids { get; set; }

        public int Parameters { get; set; }
    }
}
