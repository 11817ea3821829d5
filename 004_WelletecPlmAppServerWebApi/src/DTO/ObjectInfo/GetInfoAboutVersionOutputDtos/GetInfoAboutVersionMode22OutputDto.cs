/*
 * Two row shapes for the mode 22 result list one subject per row: an id, name and full name,
 * access and appointed access levels, an owner marker and a subject type. The V3_ class reads the
 * same columns but types both access levels as AccessLevels and _TYPE as
 * ObjectPrivilegesSubjectTypes instead of int.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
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

    public class V3_GetInfoAboutVersionMode22OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_APPOINTEDACCESSLEVEL")]
        public AccessLevels AppointedAccessLevel { get; set; }
        /// <summary>
        /// _OWNER stays a plain int in both classes.
        /// </summary>
        [Column("_OWNER")]
        public int Owner { get; set; }
        [Column("_TYPE")]
        public ObjectPrivilegesSubjectTypes Type { get; set; }

    }
}
