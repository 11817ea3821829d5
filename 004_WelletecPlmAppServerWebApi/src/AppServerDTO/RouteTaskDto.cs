/*
 * Describes one route task: the assigned user, its state, sign role and role, task text, number,
 * stage, child id, type and flags such as you and canTransform.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class RouteTaskDto
    {
        [Column("_ID_OPERATION")]
        public int id { get; set; }

        [Column("_ID_USER")]
        public int userId { get; set; }

        [Column("_USERNAME")]
        public string? userName { get; set; }

        [Column("_USER_FULLNAME")]
        public string? userFullName { get; set; }

        /// <summary>
        /// state and type are plain ints, and their values are not defined here.
        /// </summary>
        [Column("_STATE")]
        public int state { get; set; }

        [Column("_YOU")]
        public bool you { get; set; }

        /// <summary>
        /// signalRoleId and signalRoleName hold the values tagged with the _SIGNROLE_ columns.
        /// </summary>
        [Column("_SIGNROLE_ID")]
        public int signalRoleId { get; set; }

        [Column("_SIGNROLE_NAME")]
        public string? signalRoleName { get; set; }

        [Column("_TASK")]
        public string task { get; set; }

        [Column("_NUMB")]
        public int numb { get; set; }

        [Column("_ID_TBP_STAGE")]
        public int tbpStageId { get; set; }

        [Column("_ID_ROLE")]
        public int roleId { get; set; }

        [Column("_ROLENAME")]
        public string? roleName { get; set; }

        [Column("_ID_CHILD")]
        public int childId { get; set; }

        /// <summary>
        /// isChildTypical is an int, while you and canTransform are bools.
        /// </summary>
        [Column("_IS_CHILD_TYPICAL")]
        public int isChildTypical { get; set; }

        [Column("_TYPE")]
        public int type { get; set; }

        [Column("_CANTRANSFORM")]
        public bool canTransform { get; set; }
    }
}
