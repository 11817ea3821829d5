/*
 * Describes one row of the mode 25 result: a subject with its name, full name, owner marker and
 * type; its access, appointed, by-stage and distributed access levels; and a label. Some property
 * names differ from their columns: _FULLNAME feeds UserFullName and _OWNER feeds IsOwner.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class V4_GetInfoAboutVersionMode25OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string UserFullName { get; set; }
        [Column("_OWNER")]
        public int IsOwner { get; set; }
        [Column("_TYPE")]
        public ObjectPrivilegesSubjectTypes Type { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        /// <summary>
        /// This uses ColumnNullable with a nullable property type, and the same holds for
        /// _ACCESSLEVELBYSTAGES below.
        /// </summary>
        [ColumnNullable("_APPOINTEDACCESSLEVEL")]
        public AppointedAccessLevels? AppointedAccessLevel { get; set; }
        [ColumnNullable("_ACCESSLEVELBYSTAGES")]
        public AccessLevelsByStages? AccessLevelByStages { get; set; }
        [Column("_DISTRIBUTEDLEVEL")]
        public DistributedAccessLevels DistributedAccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
    }
}
