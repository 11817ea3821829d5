/*
 * Holds one task row of a route, with each property paired by its Column attribute with an
 * underscore-prefixed field. The fields cover operation id and state, and the assignee as a role,
 * user or group. They also cover task text, the send, start, critical and stop dates, and child
 * process data. Stage type and flags, acceptance and sign role data, sequence number and
 * resolution complete the row.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;


using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public sealed class V4_GetRouteTasksOutputDto
    {
        [Column("_ID_OPERATION")]
        public int OperationId { get; set; }

        [Column("_STATE")]
        public StageStates State { get; set; }


        [Column("_ID_ROLE")]
        public int? RoleId { get; set; }

        [Column("_ROLENAME")]
        public string RoleName { get; set; }

        [Column("_ID_USER")]
        public int? UserId { get; set; }

        [Column("_USERNAME")]
        public string UserName { get; set; }

        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }


        [Column("_TASK")]
        public string Task { get; set; }

        [Column("_DATE_SEND")]
        public DateTime? DateSend { get; set; }

        [Column("_DATE_START")]
        public DateTime? DateStart { get; set; }

        [Column("_TIME_LIMIT")]
        public int? TimeLimit { get; set; }

        /// <summary>
        /// Критический срок выполнения задания
        /// </summary>
        [Column("_DATE_CRITICAL")]
        public DateTime? PlanEnd { get; set; }
        
        [Column("_DATE_STOP")]
        public DateTime? DateStop { get; set; }


        [Column("_YOU")]
        public bool You { get; set; }

        /// <summary>
        /// ChildId, IsChildTypical and ChildState are nullable and read from separate fields, so
        /// each can be null on its own.
        /// </summary>
        [Column("_ID_CHILD")]
        public int? ChildId { get; set; }

        [Column("_IS_CHILD_TYPICAL")]
        public bool? IsChildTypical { get; set; }

        [Column("_CHILD_STATE")]
        public ProcessStates? ChildState { get; set; }

        [Column("_TYPE")]
        public StageTypes Type { get; set; }

        [Column("_STOP")]
        public bool Stop { get; set; }

        [Column("_CANTRANSFORM")]
        public bool? CanTransform { get; set; }

        [Column("_TIME_PLAN")]
        public int? TimePlan { get; set; }

        /// <summary>
        /// FromBpStart is nullable here, while the stage creation input takes a non-nullable value.
        /// </summary>
        [Column("_FROM_BPSTART")]
        public LimitPointTypes? FromBpStart { get; set; }

        [Column("_ACCEPT_ID")]
        public int? AcceptedId { get; set; }

        [Column("_ACCEPT_NAME")]
        public string AcceptName { get; set; }

        /// <summary>
        /// SignalRoleId and SignalRoleName read _SIGNROLE_ID and _SIGNROLE_NAME.
        /// </summary>
        [Column("_SIGNROLE_ID")]
        public int? SignalRoleId { get; set; }

        [Column("_SIGNROLE_NAME")]
        public string SignalRoleName { get; set; }

        [Column("_NUMB")]
        public int Numb { get; set; }

        [Column("_ID_TBP_STAGE")]
        public int? TBpStageId { get; set; }

        [Column("_POSSIBLE_DEACTUATED")]
        public bool PossibleDeactuated { get; set; }

        [Column("_ACTUATED")]
        public bool Actuated { get; set; }

        [Column("_ASSIGN_OWNER")]
        public bool? AssignOwner { get; set; }

        [Column("_RESOLUTION")]
        public string Resolution { get; set; }

        [Column("_CANDELEGATE")]
        public bool? CanDelegate { get; set; }

        [Column("_NEXTSTEP")]
        public StageNextSteps? NextStep { get; set; }

        /// <summary>
        /// HasReturnSequence has no Column attribute, so it is not paired with any field and stays
        /// false unless other code sets it.
        /// </summary>
        public bool HasReturnSequence { get; set; }


        /// <summary>
        /// GroupId and GroupName read the user group fields, which are separate from the role and
        /// user columns above.
        /// </summary>
        [Column("_USER_GROUP_ID")]
        public int? GroupId { get; set; }

        [Column("_USER_GROUP_NAME")]
        public string GroupName { get; set; }
    }
}
