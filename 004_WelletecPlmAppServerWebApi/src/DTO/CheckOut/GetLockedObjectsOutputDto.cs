/*
 * Result row holding only the version id of one locked object.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class GetLockedObjectsOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
}
