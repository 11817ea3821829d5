/*
 * Output row holding one version id, tagged with the _ID_VERSION column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class GetLockedObjectsOutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
    }
}
