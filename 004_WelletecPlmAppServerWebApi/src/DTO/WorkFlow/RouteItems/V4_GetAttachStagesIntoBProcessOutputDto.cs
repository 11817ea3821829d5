using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    /// <summary>
    /// Superset of GetAttachStagesIntoBProcessOutputDto. It shares the column names for ids, state,
    /// worker, task text, dates and the attaching user, and adds role, deadline, child process and
    /// group data. Id, RouteId, State, Type, You, Actuated, PossibleDeactuated, AttachedUserId and
    /// AttachedDate are not nullable, so they always carry a value. If unset, they read as 0, false
    /// or DateTime.MinValue. TimeLimit and TimePlan hold minutes, so 90 means an hour and a half
    /// and 1440 means one day. Null means no standard was set, which is not the same as 0.
    /// AssignOwner treats 0 and null alike as "no", so test it for true rather than for a value.
    /// ChildId, ChildState and IsChildTypical are all nullable, so read the child fields only after
    /// checking ChildId. PostId and PostName come from _ID_ROLE and _ROLENAME. SignalRoleId and
    /// SignalRoleName come from the separate _SIGNROLE columns. FromBpStart is spelled differently
    /// from FromBpStrat in SetStageTermInputDto.
    /// </summary>
    public sealed class V4_GetAttachStagesIntoBProcessOutputDto
    {
        /// <summary>
        /// уникальный идентификатор задачи
        /// </summary>
        [Column("_ID_OPERATION")]
        public int Id { get; set; }

        /// <summary>
        /// уникальный идентификатор процесса, в котором находится задача
        /// </summary>
        [Column("_ID_BP")]
        public int RouteId { get; set; }

        /// <summary>
        /// состояние задачи
        /// </summary>
        [Column("_STATE")]
        public StageStates State { get; set; }

        /// <summary>
        /// уникальный идентификатор должности
        /// </summary>
        [Column("_ID_ROLE")]
        public int? PostId { get; set; }

        /// <summary>
        /// Название должности
        /// </summary>
        [Column("_ROLENAME")]
        public string PostName { get; set; }

        /// <summary>
        /// Уникальный идентификатор сотрудника, которому адресована задача
        /// </summary>
        [Column("_ID_USER")]
        public int? WorkerId { get; set; }

        /// <summary>
        /// Логин сотрудника, которому адресована задача
        /// </summary>
        [Column("_USER_NAME")]
        public string WorkerLogin { get; set; }

        /// <summary>
        /// полное имя сотрудника, которому адресована задача
        /// </summary>
        [Column("_USER_FULLNAME")]
        public string WorkerFullName { get; set; }

        /// <summary>
        /// текст задачи
        /// </summary>
        [Column("_TASK")]
        public string TaskText { get; set; }

        /// <summary>
        /// дата отправки или назначения задачи
        /// </summary>
        [Column("_DATE_SEND")]
        public DateTime? DateSend { get; set; }

        /// <summary>
        /// дата старта задачи
        /// </summary>
        [Column("_DATE_START")]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Норматив в минутах
        /// </summary>
        [Column("_TIME_LIMIT")]
        public int? TimeLimit { get; set; }

        /// <summary>
        /// критическая дата завершения задачи
        /// </summary>
        [Column("_DATE_CRITICAL")]
        public DateTime? PlanEnd { get; set; }

        /// <summary>
        /// дата завершения задачи
        /// </summary>
        [Column("_DATE_STOP")]
        public DateTime? EndDate { get; set; }

        ///<summary>
        /// уникальный идентификатор сотрудника, который подтвердил выполнение задачи
        ///</summary>
        [Column("_ACCEPT_ID")]
        public int? AcceptedId { get; set; }

        ///<summary>
        /// Полное имя сотрудника, который подтвердил выполнение задачи
        ///</summary>
        [Column("_ACCEPT_NAME")]
        public string AcceptName { get; set; }

        ///<summary>
        /// Признак того, что задача получена текущим сотрудником
        ///</summary>
        [Column("_YOU")]
        public bool You { get; set; }

        /// <summary>
        /// уникальный идентификатор дочернего процесса
        /// </summary>
        [Column("_ID_CHILD")]
        public int? ChildId { get; set; }

        /// <summary>
        /// состояние дочернего процесса
        /// </summary>
        [Column("_CHILD_STATE")]
        public ProcessStates? ChildState { get; set; }

        /// <summary>
        /// тип задачи
        /// </summary>
        [Column("_TYPE")]
        public StageTypes Type { get; set; }

        /// <summary>
        /// задача содержит точку останова
        /// </summary>
        [Column("_STOP")]
        public bool? Stop { get; set; }

        /// <summary>
        /// Актуальность перевода задачи (не запущена) во включенное состояние (1 - включена, перевод актуален; 0 - не актуален)
        /// </summary>
        [Column("_CANTRANSFORM")]
        public bool? CanTransform { get; set; }

        /// <summary>
        /// Норматив в минутах данной задачи для всего процесса
        /// </summary>
        [Column("_TIME_PLAN")]
        public int? TimePlan { get; set; }

        /// <summary>
        /// точка отсчёта норматива
        /// </summary>
        [Column("_FROM_BPSTART")]
        public LimitPointTypes? FromBpStart { get; set; }

        /// <summary>
        /// уникальный идентификатор роли исполнителя задачи
        /// </summary>
        [Column("_SIGNROLE_ID")]
        public int? SignalRoleId { get; set; }

        /// <summary>
        /// Название должности
        /// </summary>
        [Column("_SIGNROLE_NAME")]
        public string SignalRoleName { get; set; }

        /// <summary>
        /// уникальный идентификатор задачи из типового процесса
        /// </summary>
        [Column("_ID_TBP_STAGE")]
        public int? TBpStageId { get; set; }

        /// <summary>
        /// Признак тормоза (истина - полутормоз включен, ложь - полутормоз отключен)
        /// </summary>
        [Column("_ACTUATED")]
        public bool Actuated { get; set; }

        /// <summary>
        /// Признак отложенного обвода задачи (истина - может произойти обвод, ложь - обвод не отложен)
        /// </summary>
        [Column("_POSSIBLE_DEACTUATED")]
        public bool PossibleDeactuated { get; set; }

        /// <summary>
        /// Признак, что задача является ссылочной и разрешено назначение исполнителя (0 или null - нет, 1 - да)
        /// </summary>
        [Column("_ASSIGN_OWNER")]
        public bool? AssignOwner { get; set; }

        /// <summary>
        /// Является ли дочерний процесс типовым или нет
        /// </summary>
        [Column("_IS_CHILD_TYPICAL")]
        public bool? IsChildTypical { get; set; }

        /// <summary>
        /// Уникальный идентификатор УЗ, прикрепившего задачу
        /// </summary>
        [Column("_ID_USER_ATTACHED")]
        public int AttachedUserId { get; set; }

        /// <summary>
        /// Логин УЗ, прикрепившего задачу
        /// </summary>
        [Column("_ATTACHED_USERNAME")]
        public string AttachedUserLogin { get; set; }

        /// <summary>
        /// Полное имя УЗ, прикрепившего задачу
        /// </summary>
        [Column("_ATTACHED_USERFULLNAME")]
        public string AttachedUserFullName { get; set; }

        /// <summary>
        /// Дата прикрепления задачи
        /// </summary>
        [Column("_DATE_ATTACHMENT")]
        public DateTime AttachedDate { get; set; }

        /// <summary>
        /// Идентификатор группы исполнителя
        /// </summary>
        [Column("_USER_GROUP_ID")]
        public int? GroupId { get; set; }

        /// <summary>
        /// Имя группы исполнителя
        /// </summary>
        [Column("_USER_GROUP_NAME")]
        public string GroupName { get; set; }
    }
}
