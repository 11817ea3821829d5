/*
 * Row with an id, a name, a full name, four access-level ints (current, default, maximum and
 * appointed) and a Type int, each tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode23OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }


        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// This column and _MAXACCESSLEVEL are added beyond GetInfoAboutVersionMode22OutputDto,
        /// which instead has an _OWNER column that this row lacks.
        /// </summary>
        [Column("_DEFACCESSLEVEL")]
        public int DefAccessLevel { get; set; }

        [Column("_MAXACCESSLEVEL")]
        public int MaxAccessLevel { get; set; }

        [Column("_APPOINTEDACCESSLEVEL")]
        public int AppointedAccessLevel { get; set; }

        [Column("_TYPE")]
        public int Type { get; set; }
    }
}
