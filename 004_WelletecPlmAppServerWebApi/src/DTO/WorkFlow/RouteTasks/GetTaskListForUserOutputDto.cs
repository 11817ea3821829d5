using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Данные задачи на стадии БП
    /// </summary>
    public sealed class GetTaskListForUserOutputDto
    {
        /// <summary>
        /// Идентификатор стадии
        /// </summary>
        [Column("_ID_OPERATION")]
        public int OperationId { get; set; }

        /// <summary>
        /// Состояние стадии
        /// </summary>
        [Column("_STATE")]
        public StageStates State { get; set; }

        /// <summary>
        /// Идентификатор должности из PDM
        /// </summary>
        [Column("_ID_ROLE")]
        public int? RoleId { get; set; }

        /// <summary>
        /// Имя должности из PDM
        /// </summary>
        [Column("_ROLENAME")]
        public string RoleName { get; set; }

        /// <summary>
        /// Идентификатор пользователя из PDM
        /// </summary>
        [Column("_ID_USER")]
        public int? UserId { get; set; }

        /// <summary>
        /// Имя пользователя из PDM
        /// </summary>
        [Column("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// ФИО пользователя
        /// </summary>
        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        /// <summary>
        /// Название задачи, порученной через стадию БП
        /// </summary>
        [Column("_TASK")]
        public string Task { get; set; }

        /// <summary>
        /// Дата передачи
        /// </summary>
        [Column("_DATE_SEND")]
        public DateTime? DateSend { get; set; }

        /// <summary>
        /// Дата принятия
        /// </summary>
        [Column("_DATE_START")]
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// Срок исполнения (срок выполнения задачи после передачи)
        /// </summary>
        [Column("_TIME_LIMIT")]
        public int? TimeLimit { get; set; }

        /// <summary>
        /// Дата планового завершения
        /// </summary>
        [Column("_DATE_CRITICAL")]
        public DateTime? PlanEnd { get; set; }

        /// <summary>
        /// Дата завершения
        /// </summary>
        [Column("_DATE_STOP")]
        public DateTime? DateStop { get; set; }

        /// <summary>
        /// Идентификатор пользователя, принявшего задачу
        /// </summary>
        [Column("_ACCEPT_ID")]
        public int? AcceptedId { get; set; }

        /// <summary>
        /// Имя пользователя, принявшего задачу
        /// </summary>
        [Column("_ACCEPT_NAME")]
        public string AcceptName { get; set; }

        /// <summary>
        /// Идентификатор БП
        /// </summary>
        [Column("_ID_ROUTE")]
        public int RouteId { get; set; }

        /// <summary>
        /// Имя БП
        /// </summary>
        [Column("_ROUTENAME")]
        public string RouteName { get; set; }

        /// <summary>
        /// Является ли пользователь, загрузивший данный список задач, инициатором задачи
        /// </summary>
        [Column("_RIGHT_EDITBP")]
        public bool CanEditRoute { get; set; }

        /// <summary>
        /// Есть ли блокировка задачи
        /// </summary>
        [Column("_LOCKED")]
        public bool IsLocked { get; set; }

        /// <summary>
        /// Имя пользователя, установившего блокировку задачи
        /// </summary>
        [Column("_LOCKED_NAME")]
        public string UserLoginWhoLocked { get; set; }

        /// <summary>
        /// Статус БП
        /// </summary>
        [Column("_WF_STATE")]
        public global::AppServer.Contracts.Enums.Workflow.ProcessStates RouteState { get; set; }

        /// <summary>
        /// Имя инициатора БП
        /// </summary>
        [Column("_OWNERNAME")]
        public string OwnerLogin { get; set; }

        /// <summary>
        /// ФИО инициатора БП
        /// </summary>
        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }

        /// <summary>
        /// ИД инициатора БП
        /// </summary>
        [Column("_ID_OWNER")]
        public int OwnerId { get; set; }

        /// <summary>
        /// ИД объекта из Supr
        /// </summary>
        [Column("_PDM_ID")]
        public int? ObjectId { get; set; }

        /// <summary>
        /// Дата создания БП
        /// </summary>
        [Column("_DATE_CREATE_BP")]
        public DateTime RouteDateCreate { get; set; }

        /// <summary>
        /// Дата принятия задачи бизнес-процесса
        /// </summary>
        [Column("_DATE_START_BP")]
        public DateTime? RouteDateStart { get; set; }

        /// <summary>
        /// Принял ли данный пользователь задачу
        /// </summary>
        [Column("_YOU")]
        public bool You { get; set; }

        /// <summary>
        /// Статус дочернего БП
        /// </summary>
        [Column("_CHILD_STATE")]
        public global::AppServer.Contracts.Enums.Workflow.ProcessStates? ChildRouteState { get; set; }

        /// <summary>
        /// Тип задачи
        /// </summary>
        [Column("_TYPE")]
        public GetTaskListForUserTaskTypes Type { get; set; }

        /// <summary>
        /// Возможно ли принудительное завершение БП
        /// </summary>
        [Column("_STOP")]
        public bool Stop { get; set; }

        /// <summary>
        /// Идентификатор стадии-родителя, содержащей ссылку на данный подпроцесс
        /// </summary>
        [Column("_PARENT_ID")]
        public int? ParentSubFlowId { get; set; }

        /// <summary>
        /// Может ли пользователь сделать задачу исполнителем
        /// </summary>
        [Column("_CANTRANSFORM")]
        public bool CanTransform { get; set; }

        /// <summary>
        /// Срок исполнения (срок выполнения задачи до передачи)
        /// </summary>
        [Column("_TIME_PLAN")]
        public int? TimePlan { get; set; }

        /// <summary>
        /// Откуда идет отсчет срока выполнения задачи
        /// </summary>
        [Column("_FROM_BPSTART")]
        public global::AppServer.Contracts.Enums.Workflow.LimitPointTypes? FromBPStart { get; set; }

        /// <summary>
        /// Идентификатор группы пользователей, участвующей в выполнении задачи
        /// </summary>
        [Column("_USER_GROUP_ID")]
        public int? GroupId { get; set; }

        /// <summary>
        /// Название группы пользователей
        /// </summary>
        [Column("_USER_GROUP_NAME")]
        public string GroupName { get; set; }
    }
}
