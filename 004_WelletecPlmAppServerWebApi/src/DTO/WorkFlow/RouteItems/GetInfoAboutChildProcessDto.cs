using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    /// <summary>
    /// Row for a child process, together with the PLM object bound to it and the state of the
    /// parent task. ParentRouteId is a plain int, so every row is expected to name a parent
    /// process. ObjectId, ObjectIsDocument, ObjectAccessLevel and ObjectLocked are nullable, so a
    /// process without a bound object can come back with them as null. IsLocked and
    /// UserLoginWhoLocked describe the lock on the process. ObjectLocked describes the lock on the
    /// object, which is a separate value. _IS_TYPICAL is read into bool here, while
    /// GetInfoAboutItemOutputDto and V4_GetInfoAboutItemOutputDto read the same column name into
    /// int.
    /// </summary>
    public sealed class GetInfoAboutChildProcessDto
    {
		/// <summary>
		/// Уникальный идентификатор процесса
		/// </summary>
        [Column("_ID_ROUTE")]
        public int Id { get; set; }

		/// <summary>
		/// Типовой ли процесс
		/// </summary>
        [Column("_IS_TYPICAL")]
        public bool IsTypical { get; set; }

		/// <summary>
		/// Текст задачи
		/// </summary>
        [Column("_TASK")]
        public string TaskText { get; set; }

		/// <summary>
		/// Состояние процесса
		/// </summary>
        [Column("_WF_STATE")]
        public ProcessStates State { get; set; }

		/// <summary>
		/// Наименование процесса
		/// </summary>
        [Column("_ROUTENAME")]
        public string Name { get; set; }

		/// <summary>
		/// Имя владельца процесса в виде Логин
		/// </summary>
        [Column("_OWNERNAME")]
        public string OwnerLogin { get; set; }

		/// <summary>
		/// Имя владельца процесса в виде Полное имя
		/// </summary>
        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }

		/// <summary>
		/// Адрес электронной почты владельца процесса
		/// </summary>
        [Column("_OWNER_MAIL")]
        public string OwnerEmail { get; set; }

		/// <summary>
		/// Дата создания процесса
		/// </summary>
        [Column("_DATE_CREATE")]
        public DateTime? DateOfCreate { get; set; }

		/// <summary>
		/// Дата последнего изменения процесса
		/// </summary>
        [Column("_DATE_CHANGE")]
        public DateTime? LastChangedDate { get; set; }

		/// <summary>
		/// Дата старта процесса
		/// </summary>
        [Column("_DATE_START")]
        public DateTime? StartDate { get; set; }

		/// <summary>
		/// Дата завершения процесса
		/// </summary>
        [Column("_DATE_STOP")]
        public DateTime? EndDate { get; set; }

		/// <summary>
		/// Захвачен ли процесс
		/// </summary>
        [Column("_LOCKED")]
        public bool IsLocked { get; set; }

		/// <summary>
		/// Пользователь, захвативший процесс
		/// </summary>
        [Column("_LOCKED_NAME")]
        public string UserLoginWhoLocked { get; set; }

		/// <summary>
		/// Уникальный идентификатор объекта PLM
		/// </summary>
        [Column("_PDM_ID")]
        public int? ObjectId { get; set; }

		/// <summary>
		/// Уникальный идентификатор родительского процесса
		/// </summary>
        [Column("_ID_PAR_ROUTE")]
        public int ParentRouteId { get; set; }

		/// <summary>
		/// Состояние родительской задачи
		/// </summary>
        [Column("_EXEC_STATE")]
        public RouteItemStates? ParentStageState { get; set; }

		/// <summary>
		/// Тип объекта PLM
		/// </summary>
        [Column("_PDM_TYPE")]
        public string ObjectType { get; set; }

		/// <summary>
		/// Наименование объекта PLM
		/// </summary>
        [Column("_PDM_PRODUCT")]
        public string ObjectName { get; set; }

		/// <summary>
		/// Версию объекта PLM
		/// </summary>
        [Column("_PDM_VERSION")]
        public string ObjectVersion { get; set; }

		/// <summary>
		/// Состояние объекта PLM
		/// </summary>
        [Column("_PDM_STATE")]
        public string ObjectState { get; set; }

		/// <summary>
		/// Является ли объект документом
		/// </summary>
        [Column("_PDM_ISDOCUMENT")]
        public bool? ObjectIsDocument { get; set; }

		/// <summary>
		/// Уровень доступа к объекту PLM
		/// </summary>
        [Column("_PDM_ACCESSLEVEL")]
        public AccessLevels? ObjectAccessLevel { get; set; }

		/// <summary>
		/// Захвачен ли объект PLM
		/// </summary>
        [Column("_PDM_LOCKED")]
        public ObjectLockedVariants? ObjectLocked { get; set; }
    }
}
