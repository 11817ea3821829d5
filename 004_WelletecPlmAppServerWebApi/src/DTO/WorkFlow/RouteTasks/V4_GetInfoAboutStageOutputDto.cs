using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Данные об этапе
    /// </summary>
    public sealed class V4_GetInfoAboutStageOutputDto
    {
        /// <summary>
        /// Идентификатор этапа
        /// </summary>
        [Column("_ID_OPERATION")]
        public int StageId { get; set; }

        /// <summary>
        /// Идентификатор БП
        /// </summary>
        [Column("_ID_ROUTE")]
        public int RouteId { get; set; }

        /// <summary>
        /// Название задачи
        /// </summary>
        [Column("_TASK")]
        public string Task { get; set; }

        /// <summary>
        /// Критический срок выполнения задачи.
        /// Значение свойства может быть null.
        /// </summary>
        [Column("_CRITICALTERM")]
        public int? CriticalTerm { get; set; }

        /// <summary>
        /// Плановая дата завершения задачи.
        /// Значение свойства может быть null.
        /// </summary>
        [Column("_DATE_EXECUTION_PLAN")]
        public DateTime? DateExecutionPlan { get; set; }

        /// <summary>
        /// Дата передачи задачи исполнителю.
        /// Значение свойства может быть null.
        /// </summary>
        [Column("_DATE_SEND")]
        public DateTime? DateSend { get; set; }

        /// <summary>
        /// Дата принятия задачи исполнителем.
        /// Значение свойства может быть null.
        /// </summary>
        [Column("_DATE_START")]
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// Дата завершения задачи.
        /// Значение свойства может быть null.
        /// </summary>
        [Column("_DATE_STOP")]
        public DateTime? DateStop { get; set; }

        /// <summary>
        /// Является ли задача деактуализируемой.
        /// </summary>
        [Column("_POSSIBLE_DEACTUATED")]
        public bool PossibleDeactuated { get; set; }

        /// <summary>
        /// Является ли задача текущей.
        /// </summary>
        [Column("_ACTUATED")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Состояние этапа.
        /// </summary>
        [Column("_STATE")]
        public StageStates State { get; set; }

        /// <summary>
        /// Идентификатор должности.
        /// </summary>
        [Column("_ID_ROLE")]
        public int? RoleId { get; set; }

        /// <summary>
        /// Имя должности.
        /// </summary>
        [Column("_ROLE_NAME")]
        public string RoleName { get; set; }

        /// <summary>
        /// Идентификатор исполнителя.
        /// </summary>
        [Column("_ID_USER")]
        public int? UserId { get; set; }

        /// <summary>
        /// Имя пользователя.
        /// </summary>
        [Column("_USER_NAME")]
        public string UserName { get; set; }

        /// <summary>
        /// Полное имя пользователя.
        /// </summary>
        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        /// <summary>
        /// Может ли пользователь сделать задачу исполнителем.
        /// </summary>
        [Column("_CANTRANSFORM")]
        public bool CanTransform { get; set; }

        /// <summary>
        /// Срок выполнения задачи.
        /// </summary>
        [Column("_TIME_PLAN")]
        public int? TimeConstraint { get; set; }

        /// <summary>
        /// От какого переключения идет отсчет срока.
        /// </summary>
        [Column("_FROM_BPSTART")]
        public global::AppServer.Contracts.Enums.Workflow.LimitPointTypes FromBPStart { get; set; }

        /// <summary>
        /// Идентификатор пользователя, который принял задачу.
        /// </summary>
        [Column("_ACCEPT_ID")]
        public int? AcceptedId { get; set; }

        /// <summary>
        /// Имя пользователя, который принял задачу.
        /// </summary>
        [Column("_ACCEPT_NAME")]
        public string AcceptName { get; set; }

        /// <summary>
        /// Идентификатор роли подписи исполнителя.
        /// </summary>
        [Column("_SIGNROLE_ID")]
        public int? SingRoleId { get; set; }

        /// <summary>
        /// Имя роли подписи исполнителя.
        /// </summary>
        [Column("_SIGNROLE_NAME")]
        public string SignRoleName { get; set; }

        /// <summary>
        /// Идентификатор шаблона этапа, по которому была создана задача.
        /// </summary>
        [Column("_ID_TBP_STAGE")]
        public int? TBPStageId { get; set; }

        /// <summary>
        /// Порядковый номер.
        /// </summary>
        [Column("_NUMB")]
        public int? Numb { get; set; }

        /// <summary>
        /// Является ли задача полученной или на получение.
        /// </summary>
        [Column("_RECEIVED")]
        public bool Received { get; set; }

        /// <summary>
        /// Может ли контролер переназначить инициатора.
        /// </summary>
        [Column("_ASSIGN_OWNER")]
        public bool AssignOwner { get; set; }

        /// <summary>
        /// Резолюция к задаче.
        /// </summary>
        [Column("_RESOLUTION")]
        public string Resolution { get; set; }

        /// <summary>
        /// Возможна ли делегация полномочий на данную задачу.
        /// </summary>
        [Column("_CANDELEGATE")]
        public bool CanDelegate { get; set; }

        /// <summary>
        /// Шаг выполнения после выполнения задачи.
        /// </summary>
        [Column("_NEXTSTEP")]
        public StageNextSteps NextStep { get; set; }

        /// <summary>
        /// Идентификатор группы пользователей, участвующей в выполнении задачи.
        /// </summary>
        [Column("_USER_GROUP_ID")]
        public int? GroupId { get; set; }

        /// <summary>
        /// Название группы пользователей.
        /// </summary>
        [Column("_USER_GROUP_NAME")]
        public string GroupName { get; set; }
    }
}
