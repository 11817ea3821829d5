/*
 * One row holding a version id, a link type string and an int level, each tagged with its column
 * name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode10OutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set;}
        [Column("_LINKTYPE")]
        public string LinkType {  get; set; }
        [Column("_LEVEL")]
        public int Level {  get; set; }
    }
}
