/*
 * Two classes with the same three columns describe the mode 10 version-info result: a version id,
 * a link type and a level. V3_GetInfoAboutVersionMode10OutputDto repeats
 * GetInfoAboutVersionMode10OutputDto field for field.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    // Mode = 10
    public class GetInfoAboutVersionMode10OutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }
        [Column("_LEVEL")]
        public int Level { get; set; }
    }

    public class V3_GetInfoAboutVersionMode10OutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }
        [Column("_LEVEL")]
        public int Level { get; set; }
    }
}
