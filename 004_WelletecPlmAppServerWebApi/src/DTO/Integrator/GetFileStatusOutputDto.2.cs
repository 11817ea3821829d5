/*
 * Output holding a single int status column for one file.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class GetFileStatusOutputDto
    {
        [Column("_STATUS")]
        public int Status { get; set; }
    }
}
