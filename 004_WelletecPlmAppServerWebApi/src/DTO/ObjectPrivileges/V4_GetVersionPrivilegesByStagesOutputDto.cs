/*
 * Database row describing access to a version granted through workflow stages. It covers who holds
 * the access, which stage and route it comes from, the route's initiator and state, and the
 * related task. Several properties are typed as enums rather than ints, so each column value is
 * read as a member of that enum.
 */
using AppServer.Contracts.Enums.Workflow;

using Welletec.Plm.AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    public class V4_GetVersionPrivilegesByStagesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_LEVEL")]
        public AccessLevelsByStages AccessLevelByStages { get; set; }

        [Column("_STAGE_ID")]
        public int StageId { get; set; }

        [Column("_USER_ID")]
        public int UserId { get; set; }

        /// <summary>
        /// The _USER_NAME column is exposed as UserLogin and _USER_FULLNAME as UserFullName; the
        /// route initiator's columns are split the same way.
        /// </summary>
        [Column("_USER_NAME")]
        public string UserLogin { get; set; }

        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        /// <summary>
        /// The _VERSION_ATTACHED_TO column is exposed as AccessDistributionType.
        /// </summary>
        [Column("_VERSION_ATTACHED_TO")]
        public VersionPrivilegesByStagesAccessDistributionTypes AccessDistributionType { get; set; }

        [Column("_ROUTE_ID")]
        public int RouteId { get; set; }

        [Column("_ROUTENAME")]
        public string RouteName { get; set; }

        [Column("_DATE_START")]
        public DateTime RouteStartDateTime { get; set; }

        [Column("_WF_STATE")]
        public ProcessStates RouteState { get; set; }

        [Column("_CREATOR_ID")]
        public int RouteInitiatorId { get; set; }

        [Column("_CREATOR_NAME")]
        public string RouteInitiatorLogin { get; set; }

        [Column("_CREATOR_FULLNAME")]
        public string RouteInitiatorFullName { get; set; }

        [Column("_TASK")]
        public string TaskText { get; set; }

        [Column("_TASK_STATE")]
        public TaskStates TaskState { get; set; }

        /// <summary>
        /// TaskStartDateTime is nullable, unlike RouteStartDateTime, so a row with no task start
        /// date can still be read.
        /// </summary>
        [Column("_TASK_DATE_START")]
        public DateTime? TaskStartDateTime { get; set; }
    }
}
