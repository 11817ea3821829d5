using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Detailed info about one route, filled by its Column names.
/// </summary>
public sealed class GetInfoAboutRouteOutputDto
{
    /// <summary>
    /// Идентификатор бизнес-процесса.
    /// </summary>
    [Column("_ID_ROUTE")]
    public int Id { get; set; }
    
    /// <summary>
    /// Имя бизнес-процесса.
    /// </summary>
    [Column("_ROUTENAME")]
    public string Name { get; set; } = null!;

    /// <summary>
    /// Идентификатор пользователя, который связан с бизнес-процессом.
    /// </summary>
    [Column("_ID_OWNER")]
    public int OwnerId { get; set; }

    /// <summary>
    /// Имя пользователя, который связан с бизнес-процессом.
    /// </summary>
    [Column("_OWNERNAME")]
    public string OwnerLogin { get; set; } = null!;

    /// <summary>
    /// Полное имя пользователя, который связан с бизнес-процессом.
    /// </summary>
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; } = null!;

    /// <summary>
    /// Дата создания бизнес-процесса.
    /// </summary>
    [Column("_DATE_CREATE")]
    public DateTime DateOfCreate { get; set; }

    /// <summary>
    /// Дата последнего изменения бизнес-процесса.
    /// </summary>
    [Column("_DATE_CHANGE")]
    public DateTime? LastChangedDate { get; set; }

    /// <summary>
    /// Идентификатор документа в электронной структуре изделия, с которым связан бизнес-процесс.
    /// 0 - процесс не привязан к документу.
    /// </summary>
    [Column("_PDM_ID")]
    public int? ObjectId { get; set; }
    
    /// <summary>
    /// Состояние бизнес-процесса.
    /// 0 - черновик.
    /// 1 - работа.
    /// 2 - выполнен.
    /// </summary>
    [Column("_WF_STATE")]
    public ProcessStates State { get; set; }

    /// <summary>
    /// Признак того, что бизнес-процесс является типовым.
    /// </summary>
    [Column("_IS_TYPICAL")]
    public bool IsTypical { get; set; }

    /// <summary>
    /// Если бизнес-процесс нетиповой, то этот параметр равен -1.
    /// </summary>
    [Column("_ID_BASEPROC")]
    public int? TypicalRouteId { get; set; }
    
    /// <summary>
    /// Имя типового маршрута.
    /// </summary>
    public string? TypicalRouteName { get; set; }

    /// <summary>
    /// Задача бизнес-процесса.
    /// </summary>
    [Column("_TASK")]
    public string? TaskText { get; set; }
    
    /// <summary>
    /// Дата начала выполнения задачи (ограничение по дате начала).
    /// </summary>
    [Column("_DATE_START")]
    public DateTime? StartDate { get; set; }
    
    /// <summary>
    /// Дата окончания выполнения задачи (ограничение по дате конца).
    /// </summary>
    [Column("_DATE_STOP")]
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// True - бизнес-процесс заблокирован.
    /// </summary>
    [Column("_LOCKED")]
    public bool IsLocked { get; set; }

    /// <summary>
    /// Login пользователя, заблокировавшего процесс.
    /// </summary>
    [Column("_LOCKED_NAME")]
    public string? UserLoginWhoLocked { get; set; }

    /// <summary>
    /// Идентификатор родительского маршрута, у которого есть подпроцессы.
    /// 0 - нет родительского маршрута.
    /// </summary>
    [Column("_PARENT_ID_ROUTE")]
    public int? ParentRouteId { get; set; }

    /// <summary>
    /// Идентификатор родительского этапа, у которого есть подпроцессы.
    /// 0 - нет родительского этапа.
    /// </summary>
    [Column("_PARENT_ID_STAGE")]
    public int? ParentStageId { get; set; }

    /// <summary>
    /// Указывает что процесс будет завершён по планируемой дате завершения.
    /// 0 - процесс завершатся самостоятельно в установленное время.
    /// 1 - процесс будет завершен вручную. (параметр неактуален)
    /// </summary>
    [Column("_IS_AUTO_COMPLETION")]
    public bool IsAutoCompletion { get; set; }

    /// <summary>
    /// Статус процесса.
    /// 0 - процесс выполнен.
    /// 1 - ошибка при выполнении.
    /// 2 - процесс все еще выполняется, первый раз запуск не завершен.
    /// 3 - процесс запущен в расчете на то, что самостоятельно завершится по истечении календаря выполнения.
    /// 4 - процесс запущен в расчете на то, что самостоятельно завершится по истечении баланса средств.
    /// 5 - процесс запущен в расчете на то, что самостоятельно завершится по истечении баланса трудозатрат.
    /// 6 - рабочее время процесса истекло, будет запущена обработка в дне подготовки.
    /// 7 - в процессе ошибка, включен режим ручной обработки.
    /// 8 - процесс завершен нормально.
    /// 10216 - ошибка при выполнении.
    /// </summary>
    [Column("_RESULT_CODE")]
    public int ResultCode { get; set; }

    /// <summary>
    /// Тип документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_TYPE")]
    public string? ObjectType { get; set; }

    /// <summary>
    /// Обозначение документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_PRODUCT")]
    public string ObjectName { get; set; } = null!;

    /// <summary>
    /// Версия документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_VERSION")]
    public string? ObjectVersion { get; set; }

    /// <summary>
    /// Состояние жизненного цикла документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_STATE")]
    public string? ObjectState { get; set; }

    /// <summary>
    /// True - документ, с которым связан бизнес-процесс, является файлом. False - иначе.
    /// </summary>
    [Column("_PDM_ISDOCUMENT")]
    public bool? ObjectIsDocument { get; set; }

    /// <summary>
    /// Уровень доступа документа.
    /// </summary>
    [Column("_PDM_ACCESSLEVEL")]
    public AccessLevels? ObjectAccessLevel { get; set; }

    /// <summary>
    /// Статус блокировки документа.
    /// </summary>
    [Column("_PDM_LOCKED")]
    public ObjectLockedVariants? ObjectLocked { get; set; }
}
