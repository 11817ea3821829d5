/*
 * Row of a name, a full name, an access level, a maximum access level and an IsGroup flag; both
 * levels and the flag are plain ints, not enums.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode11OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_MAXACCESSLEVEL")]
        public int MaxAccessLevel { get; set; }

        [Column("_IS_GROUP")]
        public int IsGroup { get; set; }
    }
}
