/*
 * Carries one version id per row, tagged with the _ID_VERSION column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetChildObjectsForAccessTransitionOutputDto
    {
        [Column("_ID_VERSION")]
		public int VersionId {get; set; }
    }
}
