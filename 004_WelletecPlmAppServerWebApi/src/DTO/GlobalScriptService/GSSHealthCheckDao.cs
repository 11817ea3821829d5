/*
 * Health-check record holding a health flag and OS text, both marked as mapping columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class GSSHealthCheckDao
    {
        [Column]
        public bool IsHealth { get; set; }

        [Column]
        public string OS { get; set; }
    }
}
