/*
 * Carries one version ID, filled from the _ID_VERSION result column its Column attribute names.
 */
using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetVersionParentsOutputDto
    {
        /// <summary>
        /// id Версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }
    }
}
