/*
 * Holds one task row together with the route it belongs to and the object attached to that route.
 * The stage part comes first: operation, state, role, user, task text, dates, limits and
 * acceptance. The route columns follow: name, typical flag, lock state, owner, parent, and
 * creation and change dates. After them come the _PDM_ columns for the object, and the user group
 * comes last. Each property is tagged with an underscore-prefixed column name through the Column
 * attribute, and many property names differ from their columns, as PlanEnd does for
 * _DATE_CRITICAL.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class V4_GetTaskListForActorOutputDto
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
    
    /// <summary>
    /// TimeLimit comes from _TIME_LIMIT and is separate from TimePlan below; both are nullable
    /// ints.
    /// </summary>
    [Column("_TIME_LIMIT")]
    public int? TimeLimit { get; set; }

    /// <summary> Планировавшийся срок в днях </summary>
    [Column("_TIME_PLAN")]
    public int? TimePlan { get; set; }

    /// <summary> Планируемая дата окончания </summary>
    [Column("_DATE_CRITICAL")]
    public DateTime? PlanEnd { get; set; }
    
    [Column("_DATE_STOP")]
    public DateTime? DateStop { get; set; }
    
    /// <summary>
    /// Named AcceptedId here but AcceptId in the subprocess info row; both map _ACCEPT_ID.
    /// </summary>
    [Column("_ACCEPT_ID")]
    public int? AcceptedId { get; set; }
    
    [Column("_ACCEPT_NAME")]
    public string AcceptName { get; set; }
    
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    
    [Column("_ROUTENAME")]
    public string RouteName { get; set; }
    
    [Column("_IS_TYPICAL")]
    public bool? IsTypical { get; set; }
    
    [Column("_TASK_BP")]
    public string RouteTask { get; set; }
    
    [Column("_RIGHT_EDITBP")]
    public bool? CanEditRoute { get; set; }
    
    /// <summary>
    /// IsLocked is an int? from _LOCKED, not a bool, while the route's lock variant comes as an
    /// enum from _LOCKED_BP on the next property.
    /// </summary>
    [Column("_LOCKED")]
    public int? IsLocked { get; set; }
    
    [Column("_LOCKED_BP")]
    public RouteLockedVariants? RouteLockedVariant { get; set; }
    
    /// <summary>
    /// <para>Id типового бизнес-процесса.</para>
    /// <para>В случае, если <see cref="IsTypical"/> <b>false</b>, то свойство содержит Id
    /// типового БП, который используется в качестве шаблона для данного БП.</para>
    /// <para>В случае, если <see cref="IsTypical"/> <b>true</b>, то свойство содержит это
    /// значение <see cref="RouteId"/>.</para>
    /// </summary>
    [Column("_ID_BASEPROC")]
    public int? TypicalRouteId { get; set; }
    
    [Column("_LOCKED_NAME")]
    public string UserLoginWhoLocked { get; set; }
    
    /// <summary>
    /// RouteState is non-nullable, whereas ChildRouteState from _CHILD_STATE further down can be
    /// null.
    /// </summary>
    [Column("_WF_STATE")]
    public ProcessStates RouteState { get; set; }
    
    [Column("_PARENT_ID_ROUTE")]
    public int? ParentRouteId { get; set; }
    
    [Column("_OWNERNAME")]
    public string OwnerLogin { get; set; }
    
    /// <summary>
    /// OwnerId is non-nullable, like OperationId and RouteId; most other ids in this row are int?.
    /// </summary>
    [Column("_ID_OWNER")]
    public int OwnerId { get; set; }
    
    /// <remarks>Бывший параметр _DISPLAYNAME</remarks>
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }
    
    [Column("_PDM_ID")]
    public int? ObjectId { get; set; }
    
    /// <summary>
    /// RouteDateCreate, RouteDateCreate2, RouteDateStart and RouteLastChangedDate are non-nullable
    /// DateTime values. RouteDateCreate and RouteDateCreate2 come from two distinct columns,
    /// _DATE_CREATE_BP and _DATE_CREATE. Among the route dates only RouteEndDate is nullable.
    /// </summary>
    [Column("_DATE_CREATE_BP")]
    public DateTime RouteDateCreate { get; set; }
    
    [Column("_DATE_CREATE")]
    public DateTime RouteDateCreate2 { get; set; }

    [Column("_DATE_START_BP")]
    public DateTime RouteDateStart { get; set; }

    [Column("_DATE_CHANGE")]
    public DateTime RouteLastChangedDate { get; set; }
    
    [Column("_YOU")]
    public bool? You { get; set; }
    
    [Column("_DATE_STOP_BP")]
    public DateTime? RouteEndDate { get; set; }
    
    /// <summary>Был отправлен задаче&gt;Был получен BP_INCOMINGS&gt;JOB=false</summary>
    [Column("_RECEIVED")]
    public bool Received { get; set; }
    
    [Column("_CHILD_STATE")]
    public ProcessStates? ChildRouteState { get; set; }

    [Column("_TYPE")]
    public StageTypes Type { get; set; }
    
    [Column("_STOP")]
    public bool? Stop { get; set; }
    
    /// <summary>
    /// ParentSubFlowId comes from _PARENT_ID and is distinct from ParentRouteId, which comes from
    /// _PARENT_ID_ROUTE.
    /// </summary>
    [Column("_PARENT_ID")]
    public int? ParentSubFlowId { get; set; }
    
    [Column("_CANTRANSFORM")]
    public bool? CanTransform { get; set; }
    
    /// <summary>
    /// Spelled FromBPStart here and FromBpStart in the subprocess info row; both map _FROM_BPSTART.
    /// </summary>
    [Column("_FROM_BPSTART")]
    public LimitPointTypes? FromBPStart { get; set; }
    
    [Column("_PDM_TYPE")]
    public string ObjectType { get; set; }
    
    [Column("_PDM_PRODUCT")]
    public string ObjectName { get; set; }
    
    [Column("_PDM_VERSION")]
    public string ObjectVersion { get; set; }
    
    [Column("_PDM_STATE")]
    public string ObjectState { get; set; }
    
    [Column("_PDM_ISDOCUMENT")]
    public bool? ObjectIsDocument { get; set; }
    
    /// <summary>
    /// pdmAccessLevel and pdmLocked start lowercase, unlike the Object-prefixed properties above
    /// that map the other _PDM_ columns.
    /// </summary>
    [Column("_PDM_ACCESSLEVEL")]
    public AccessLevels? pdmAccessLevel { get; set; }
    
    [Column("_PDM_LOCKED")]
    public ObjectLockedVariants? pdmLocked { get; set; }
    
    [Column("_USER_GROUP_ID")]
    public int? GroupId { get; set; }
    
    [Column("_USER_GROUP_NAME")]
    public string GroupName { get; set; }
}
