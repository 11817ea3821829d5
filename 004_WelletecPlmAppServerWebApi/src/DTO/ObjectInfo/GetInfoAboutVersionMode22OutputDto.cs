/*
 * Row with an id, a name, a full name, a current and an appointed access level, an Owner int and a
 * Type int, each tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode22OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_APPOINTEDACCESSLEVEL")]
        public int AppointedAccessLevel { get; set; }


        [Column("_OWNER")]
        public int Owner { get; set; }

        [Column("_TYPE")]
        public int Type { get; set; }
    }
}
