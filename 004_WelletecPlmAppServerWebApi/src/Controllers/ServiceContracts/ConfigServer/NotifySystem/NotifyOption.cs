/*
 * Defines a closed set of notification settings as static read-only instances, each with an id, a
 * numeric code, a group label and an event label. The constructor is private, so the only
 * instances are the ones declared here. Callers reach them either directly by field or through
 * GetByCode, which searches a static array built from those fields during static initialization. A
 * new option must therefore be declared above that array and also added to it before it can be
 * found by code. Equality comes from the Id passed to the Entity base, while lookup goes by Code.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer.NotifySystem;

/// <summary>
/// Deriving from Entity&lt;int&gt; gives the options Id-based equality from
/// CSharpFunctionalExtensions. Two references compare equal when their ids match, regardless of
/// Code.
/// </summary>
public sealed class
    NotifyOption : Entity<int>
{
    /// <summary>
    /// Group labels are shared constants, so every option in a group carries the identical string
    /// and can be grouped by GroupName equality.
    /// </summary>
    private const string BUSINESS_PROCESSES = "Бизнес-процессы";
    private const string WORKFLOW_TASKS = "Задания WorkFlow";
    private const string MULTITASKING_WORKFLOW = "Мультизадания WorkFlow";
    private const string SUPR_ASSIGNMENTS = "Задания СПиУПП";
    private const string COMMENT_MANAGEMENT = "Замечания";

    // «Бизнес-процессы»
    public static readonly NotifyOption
        CompletionBusinessProcess = new(1, 8,
            BUSINESS_PROCESSES,
            "Завершение работы бизнес-процесса");

    /// <summary>
    /// The first constructor argument is the entity Id and the second is the Code that GetByCode
    /// searches. For example, this option has Id 2 and Code 9, so GetByCode(9) returns it, while
    /// GetByCode(2) finds Workflow_AcceptanceAssignmentForExecution.
    /// </summary>
    public static readonly NotifyOption StoppingBusinessProcess = new(2, 9,
        BUSINESS_PROCESSES,
        "Остановка бизнес-процесса");

    public static readonly NotifyOption AddingBusinessProcessSubscriber = new(3, 16,
        BUSINESS_PROCESSES,
        "Добавление подписчика бизнес-процесса");

    public static readonly NotifyOption DeletingBusinessProcessSubscriber = new(4, 17,
        BUSINESS_PROCESSES,
        "Удаление подписчика бизнес-процесса");

    public static readonly NotifyOption ChangingPropertiesBusinessProcess = new(5, 18,
        BUSINESS_PROCESSES,
        "Изменение свойств бизнес-процесса");

    public static readonly NotifyOption AttachingUnpinningBusinessProcessObject = new(6, 19,
        BUSINESS_PROCESSES,
        "Прикрепление / открепление объекта бизнес-процесса");

    // «Задания WorkFlow»
    public static readonly NotifyOption Workflow_ReceiptNewAssignment = new(7, 1,
        WORKFLOW_TASKS,
        "Поступление нового задания");

    /// <summary>
    /// In the workflow task group the codes are not consecutive: they run 1 to 6, then 10, 11, 13,
    /// 21 and 22. The business-process codes 8, 9 and 16 to 19 fall between them, so codes do not
    /// follow group order.
    /// </summary>
    public static readonly NotifyOption Workflow_AcceptanceAssignmentForExecution = new(8, 2,
        WORKFLOW_TASKS,
        "Принятие задания к исполнению");

    public static readonly NotifyOption Workflow_CompletionTask = new(9, 3,
        WORKFLOW_TASKS,
        "Завершение задания");

    public static readonly NotifyOption Workflow_SuspendingTaskExecution = new(10, 4,
        WORKFLOW_TASKS,
        "Приостановка выполнения задания");

    public static readonly NotifyOption Workflow_RejectionTask = new(11, 5,
        WORKFLOW_TASKS,
        "Отклонение задания");

    public static readonly NotifyOption Workflow_JobRejectionBySubprocessStopped = new(12, 6,
        WORKFLOW_TASKS,
        "Отклонение задания (подпроцесс остановлен)");

    public static readonly NotifyOption Workflow_ChangeTaskPerformer = new(13, 10,
        WORKFLOW_TASKS,
        "Смена исполнителя задания");

    public static readonly NotifyOption Workflow_CancelingTask = new(14, 11,
        WORKFLOW_TASKS,
        "Отмена задания");

    public static readonly NotifyOption Workflow_ReturnAssignmentForRevision = new(15, 13,
        WORKFLOW_TASKS,
        "Возвращение задания на доработку");

    public static readonly NotifyOption Workflow_ChangingTaskProperties = new(16, 21,
        WORKFLOW_TASKS,
        "Изменение свойств задания");

    public static readonly NotifyOption Workflow_AttachingUnpinningObject = new(17, 22,
        WORKFLOW_TASKS,
        "Прикрепление / открепление объекта задания");

    // «Задания СПиУПП»
    public static readonly NotifyOption SUPR_ReceiptNewAssignment = new(18, 24,
        SUPR_ASSIGNMENTS,
        "Поступление нового задания");

    /// <summary>
    /// In this group the codes run without gaps from 24 to 35, and the ids run from 18 to 29. That
    /// gives a fixed offset of 6, but only inside this group.
    /// </summary>
    public static readonly NotifyOption SUPR_AcceptanceAssignmentForExecution = new(19, 25,
        SUPR_ASSIGNMENTS,
        "Принятие задания к исполнению");

    public static readonly NotifyOption SUPR_CancelingTask = new(20, 26,
        SUPR_ASSIGNMENTS,
        "Отмена задания");

    public static readonly NotifyOption SUPR_SuspendingTaskExecution = new(21, 27,
        SUPR_ASSIGNMENTS,
        "Приостановка выполнения задания");

    public static readonly NotifyOption SUPR_ResumeTaskExecution = new(22, 28,
        SUPR_ASSIGNMENTS,
        "Возобновление выполнения задания");

    public static readonly NotifyOption SUPR_CompletionTask = new(23, 29,
        SUPR_ASSIGNMENTS,
        "Завершение задания");

    public static readonly NotifyOption SUPR_SendingAssignmentForRevision = new(24, 30,
        SUPR_ASSIGNMENTS,
        "Отправление задания на доработку (инициатор вернул задание на доработку)");

    public static readonly NotifyOption SUPR_SubmittingTaskForReview = new(25, 31,
        SUPR_ASSIGNMENTS,
        "Передача задания на проверку");

    public static readonly NotifyOption SUPR_TaskHasBeenVerified = new(26, 32,
        SUPR_ASSIGNMENTS,
        "Задание проверено");

    /// <summary>
    /// This option and SUPR_SendingAssignmentForRevision both concern returning a task for
    /// revision. They differ only by code (33 versus 30) and by the event label, which names who
    /// returned the task.
    /// </summary>
    public static readonly NotifyOption SUPR_ReturnAssignmentForRevision = new(27, 33,
        SUPR_ASSIGNMENTS,
        "Возврат задания на доработку (проверяющий вернул задание на доработку)");

    public static readonly NotifyOption SUPR_ChangeStatusDueToChangeAssociatedTask = new(28, 34,
        SUPR_ASSIGNMENTS,
        "Смена состояния по причине изменения связанного задания");

    public static readonly NotifyOption SUPR_AppointmentNewSupervisor = new(29, 35,
        SUPR_ASSIGNMENTS,
        "Назначение нового проверяющего");

    // «Замечания»
    public static readonly NotifyOption CreatingComment =
        new(30, 40,
            COMMENT_MANAGEMENT,
            "Добавление замечания");

    /// <summary>
    /// In this group, ids 30 to 35 map to codes 40 to 45. No option uses codes 36 to 39, so
    /// GetByCode returns a failure for them.
    /// </summary>
    public static readonly NotifyOption ChangeRemarkStatus =
        new(31, 41,
            COMMENT_MANAGEMENT,
            "Изменение состояния замечания");

    public static readonly NotifyOption ChangeRemark =
        new(32, 42,
            COMMENT_MANAGEMENT,
            "Изменение замечания");

    public static readonly NotifyOption ResponseToCommentHasBeenCreated =
        new(33, 43,
            COMMENT_MANAGEMENT,
            "Ответ на замечание");

    public static readonly NotifyOption RemarkIsClosed =
        new(34, 44,
            COMMENT_MANAGEMENT,
            "Закрытие замечания");

    public static readonly NotifyOption RemarkHasBeenDeleted =
        new(35, 45,
            COMMENT_MANAGEMENT,
            "Удаление замечания");

    // «Мультизадания WorkFlow»
    public static readonly NotifyOption ReceiptMultitasksForPerformers =
        new(36, 46,
            MULTITASKING_WORKFLOW,
            "Поступление мультизадания исполнителям");

    public static readonly NotifyOption DecisionMakingByContractor =
        new(37, 47,
            MULTITASKING_WORKFLOW,
            "Принятие решения исполнителем");

    public static readonly NotifyOption ExecuteMultitasking =
        new(38, 48,
            MULTITASKING_WORKFLOW,
            "Выполнение мультизадания");

    /// <summary>
    /// The ids jump here from 38 to 40 and the codes from 48 to 50. No option has id 39 or code 49,
    /// so GetByCode(49) returns a failure.
    /// </summary>
    public static readonly NotifyOption RejectionMultitasking =
        new(40, 50,
            MULTITASKING_WORKFLOW,
            "Отклонение мультизадания");

    public static readonly NotifyOption RejectionAndReturnMultitasking =
        new(41, 51,
            MULTITASKING_WORKFLOW,
            "Отклонение мультизадания и возврат мультизадания");

    public static readonly NotifyOption ChangingPerformersForMultitasking =
        new(42, 52,
            MULTITASKING_WORKFLOW,
            "Изменение списка исполнителей мультизадания");

    public static readonly NotifyOption CancelMultitasking =
        new(43, 53,
            MULTITASKING_WORKFLOW,
            "Отмена мультизадания");

    public static readonly NotifyOption ChangingMultitaskingProperties =
        new(44, 54, MULTITASKING_WORKFLOW,
            "Изменение свойств мультизадания");

    public static readonly NotifyOption AttachingUnpinningMultitaskingObject =
        new(45, 55,
            MULTITASKING_WORKFLOW,
            "Прикрепление / открепление объекта мультизадания");

    /// <summary>
    /// Static field initializers run in textual order, so this array must stay below every option
    /// it lists; placed above them, it would be filled with nulls. It holds all 44 options and is
    /// the only place GetByCode searches. An option left out of it can still be used directly but
    /// can never be found by code.
    /// </summary>
    private static readonly NotifyOption[] _allNotifyOptions =
    [
        CompletionBusinessProcess, StoppingBusinessProcess, AddingBusinessProcessSubscriber,
        DeletingBusinessProcessSubscriber, ChangingPropertiesBusinessProcess,
        AttachingUnpinningBusinessProcessObject,
        Workflow_ReceiptNewAssignment, Workflow_AcceptanceAssignmentForExecution, Workflow_CompletionTask,
        Workflow_SuspendingTaskExecution, Workflow_RejectionTask, Workflow_JobRejectionBySubprocessStopped,
        Workflow_ChangeTaskPerformer, Workflow_CancelingTask, Workflow_ReturnAssignmentForRevision,
        Workflow_ChangingTaskProperties, Workflow_AttachingUnpinningObject,
        SUPR_ReceiptNewAssignment, SUPR_AcceptanceAssignmentForExecution, SUPR_CancelingTask,
        SUPR_SuspendingTaskExecution, SUPR_ResumeTaskExecution, SUPR_CompletionTask, SUPR_SendingAssignmentForRevision,
        SUPR_SubmittingTaskForReview, SUPR_TaskHasBeenVerified, SUPR_ReturnAssignmentForRevision,
        SUPR_ChangeStatusDueToChangeAssociatedTask, SUPR_AppointmentNewSupervisor,
        CreatingComment, ChangeRemarkStatus, ChangeRemark, ResponseToCommentHasBeenCreated,
        RemarkIsClosed, RemarkHasBeenDeleted,
        ReceiptMultitasksForPerformers, DecisionMakingByContractor, ExecuteMultitasking,
        RejectionMultitasking, RejectionAndReturnMultitasking, ChangingPerformersForMultitasking,
        CancelMultitasking, ChangingMultitaskingProperties, AttachingUnpinningMultitaskingObject
    ];

    // Приватный конструктор, чтобы запретить создание новых экземпляров извне
    private NotifyOption(int id, int code, string groupName, string eventName)
        : base(id)
    {
        // Code, group and event labels are set only here and exposed through getter-only
        // properties, so an option never changes after static initialization.
        Code = code;
        GroupName = groupName;
        EventName = eventName;
    }
    
    public int Code { get; }
    public string GroupName { get; }
    public string EventName { get; }
    
    public static Result<NotifyOption> GetByCode(int code)
    {
        // Array.Find scans in declaration order and returns the first option whose Code matches.
        // Every code in the array is distinct, so at most one option can match. For example, code
        // 41 yields ChangeRemarkStatus, while code 0 or 49 yields null.
        var option = Array.Find(_allNotifyOptions, no => no.Code == code);
        // A miss becomes a Result failure that names the requested code, instead of a null
        // reaching the caller.
        if (option == null)
        {
            return Result.Failure<NotifyOption>($"Настройка уведомлений с кодом \"{code}\" не существует");
        }
        
        return Result.Success(option);
    }
}
