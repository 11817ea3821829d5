/*
 * One parent row that holds only the version id from _ID_VERSION.
 */
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetVersionParentsOutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }
}
