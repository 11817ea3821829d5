/*
 * Pairs a batch of version ids with a single state id.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateStatesInputDto
    {
        public int[] VersionIds { get; set; }

        public int StateId { get; set; }
    }
}
