/*
 * Row with a name, a full name, an int access level, a FinishTime timestamp, an Owner int and an
 * IsGroup flag, each tagged with its column name.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode8OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set;}

        [Column("_ACCESSLEVEL")]
        public int  AccessLevel { get; set;}

        [Column("_FINISHTIME")]
        public DateTime  FinishTime { get; set;}

        [Column("_OWNER")]
        public int Owner { get; set; }

        [Column("_IS_GROUP")]
        public int IsGroup { get; set; }
    }
}
