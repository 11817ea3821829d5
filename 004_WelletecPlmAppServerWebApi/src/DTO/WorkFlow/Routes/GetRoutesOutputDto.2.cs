using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// One route in a list; the owner id comes from _OWNER_ID and the end date from _DATE_END, unlike
/// the other route rows.
/// </summary>
public class GetRoutesOutputDto
{
    /// <summary>
    /// Идентификатор бизнес-процесса.
    /// </summary>
    [Column("_ID_ROUTE")]
    public int Id { get; set; }

    /// <summary>
    /// Имя бизнес-процесса CA PLM.
    /// </summary>
    [Column("_ROUTENAME")]
    public string RouteName { get; set; } = null!;
    
    /// <summary>
    /// Состояние бизнес-процесса.
    /// 0 - черновик.
    /// 1 - работа.
    /// 2 - выполнен.
    /// </summary>
    [Column("_WF_STATE")]
    public ProcessStates State { get; set; }

    /// <summary>
    /// Идентификатор пользователя, который связан с бизнес-процессом CA PLM.
    /// </summary>
    [Column("_OWNER_ID")]
    public int OwnerId { get; set; }

    /// <summary>
    /// Login пользователя.
    /// </summary>
    [Column("_OWNERNAME")]
    public string OwnerName { get; set; } = null!;

    /// <summary>
    /// Полное имя пользователя.
    /// </summary>
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; } = null!;
    
    /// <summary>
    /// Дата создания.
    /// </summary>
    [Column("_DATE_CREATE")]
    public DateTime DateCreate { get; set; }
    
    /// <summary>
    /// Дата начала выполнения задачи (ограничение по дате начала).
    /// </summary>
    [Column("_DATE_START")]
    public DateTime? DateStart { get; set; }
    
    /// <summary>
    /// Дата окончания выполнения задачи (ограничение по дате конца).
    /// </summary>
    [Column("_DATE_END")]
    public DateTime? DateEnd { get; set; }

    /// <summary>
    /// Обозначение документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_PRODUCT")]
    public string PdmProduct { get; set; } = null!;

    /// <summary>
    /// Идентификатор родительского маршрута, у которого есть подпроцессы.
    /// 0 - нет родительского маршрута.
    /// </summary>
    [Column("_PARENT_ID_ROUTE")]
    public int ParentRouteId { get; set; }
    
    /// <summary>
    /// Идентификатор документа в электронной структуре изделия, с которым связан бизнес-процесс.
    /// 0 - процесс не привязан к документу.
    /// </summary>
    [Column("_PDM_ID")]
    public int PdmId { get; set; }

    /// <summary>
    /// Задача бизнес-процесса.
    /// </summary>
    [Column("_TASK")]
    public string? Task { get; set; }

    /// <summary>
    /// True - бизнес-процесс заблокирован.
    /// </summary>
    [Column("_LOCKED")]
    public bool Locked { get; set; }

    /// <summary>
    /// Пользователь, заблокировавший бизнес-процесс.
    /// </summary>
    [Column("_LOCKED_NAME")]
    public string? LockedName { get; set; }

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
    /// </summary>
    [Column("_RESULT_CODE")]
    public int ResultCode { get; set; }
    
    /// <summary>
    /// Есть ли предупреждения в бизнес-процессе?
    /// 0 - нет.
    /// 1 - есть.
    /// </summary>
    [Column("_WARNING")]
    public bool? HasWarnings { get; set; }

    /// <summary>
    /// Тип документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_TYPE")]
    public string? PdmType { get; set; }

    /// <summary>
    /// Версия документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_VERSION")]
    public string? PdmVersion { get; set; }

    /// <summary>
    /// Состояние жизненного цикла документа, с которым связан бизнес-процесс.
    /// </summary>
    [Column("_PDM_STATE")]
    public string? PdmState { get; set; }

    /// <summary>
    /// True - документ, с которым связан бизнес-процесс, является файлом. False - иначе.
    /// </summary>
    [Column("_PDM_ISDOCUMENT")]
    public bool? PdmIsDocument { get; set; }

    /// <summary>
    /// Уровень доступа документа.
    /// </summary>
    [Column("_PDM_ACCESSLEVEL")]
    public AccessLevels? PdmAccessLevel { get; set; }

    /// <summary>
    /// Статус блокировки документа.
    /// </summary>
    [Column("_PDM_LOCKED")]
    public ObjectLockedVariants? PdmLocked { get; set; }
}
