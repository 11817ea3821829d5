using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    /// <summary>
    /// One row per task attached into a process. WorkerId, StartDate and EndDate are nullable, so a
    /// task with no worker, or one not yet started or finished, comes back as null. AttachedUserId
    /// and AttachedDate are not nullable, so every row is expected to carry them. If unset, they
    /// read as 0 and DateTime.MinValue rather than null. V4_GetAttachStagesIntoBProcessOutputDto
    /// reads these same column names and adds more.
    /// </summary>
    public sealed class GetAttachStagesIntoBProcessOutputDto
    {
        /// <summary>
        /// уникальный идентификатор задачи
        /// </summary>
        [Column("_ID_OPERATION")]
        public int Id { get; set; }

        /// <summary>
        /// Тип задачи
        /// </summary>
        [Column("_TYPE")]
        public StageTypes Type { get; set; }

        /// <summary>
        /// уникальный идентификатор процесса, в котором находится задача
        /// </summary>
        [Column("_ID_BP")]
        public int RouteId { get; set; }

        /// <summary>
        /// Текст задачи
        /// </summary>
        [Column("_TASK")]
        public string TaskText { get; set; }

        /// <summary>
        /// Состояние задачи
        /// </summary>
        [Column("_STATE")]
        public StageStates State { get; set; }

        /// <summary>
        /// Уникальный идентификатор пользователя - вкладчика задачи
        /// </summary>
        [Column("_ID_USER")]
        public int? WorkerId { get; set; }

        /// <summary>
        /// Логин пользователя - вкладчика задачи
        /// </summary>
        [Column("_USER_NAME")]
        public string WorkerLogin { get; set; }

        /// <summary>
        /// Полное имя пользователя - вкладчика задачи
        /// </summary>
        [Column("_USER_FULLNAME")]
        public string WorkerFullName { get; set; }

        /// <summary>
        /// Дата запуска задачи
        /// </summary>
        [Column("_DATE_START")]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Дата завершения задачи
        /// </summary>
        [Column("_DATE_STOP")]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Уникальный идентификатор пользователя, прикрепившего задачу
        /// </summary>
        [Column("_ID_USER_ATTACHED")]
        public int AttachedUserId { get; set; }

        /// <summary>
        /// Логин пользователя, прикрепившего задачу
        /// </summary>
        [Column("_ATTACHED_USERNAME")]
        public string AttachedUserLogin { get; set; }

        /// <summary>
        /// Полное имя пользователя, прикрепившего задачу
        /// </summary>
        [Column("_ATTACHED_USERFULLNAME")]
        public string AttachedUserFullName { get; set; }

        /// <summary>
        /// Дата прикрепления задачи
        /// </summary>
        [Column("_DATE_ATTACHMENT")]
        public DateTime AttachedDate { get; set; }
    }
}
