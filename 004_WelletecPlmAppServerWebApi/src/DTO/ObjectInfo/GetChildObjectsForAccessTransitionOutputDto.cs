/*
 * Single-column result row that reads each child version id from _ID_VERSION.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetChildObjectsForAccessTransitionOutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

}
