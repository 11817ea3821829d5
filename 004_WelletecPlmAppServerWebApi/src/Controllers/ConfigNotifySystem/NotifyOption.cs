using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfigNotifySystem
{
    /// <summary>
    /// Настройка уведомлений
    /// </summary>
    public sealed class NotifyOption : Entity<int>
    {
        /// <summary>
        /// These group names reach clients as GroupName. Some event names repeat across groups, for
        /// example "Поступление нового задания" in both task groups, so a client needs the group
        /// and the event together to tell options apart.
        /// </summary>
        private const string BUSINESS_PROCESSES = "Бизнес-процессы";
        private const string WORKFLOW_TASKS = "Задания WorkFlow";
        private const string MULTITASKING_WORKFLOW = "Мультизадания WorkFlow";
        private const string SUPR_ASSIGNMENTS = "Задания СПиУПП";
        private const string COMMENT_MANAGEMENT = "Замечания";

        /// <summary>
        /// Завершение работы бизнес-процесса
        /// </summary>
        public static readonly NotifyOption CompletionBusinessProcess = 
            new(1, 8, BUSINESS_PROCESSES, "Завершение работы бизнес-процесса");

        /// <summary>
        /// Остановка бизнес-процесса
        /// </summary>
        public static readonly NotifyOption StoppingBusinessProcess = 
            new(2, 9, BUSINESS_PROCESSES, "Остановка бизнес-процесса");

        /// <summary>
        /// Добавление подписчика бизнес-процесса
        /// </summary>
        public static readonly NotifyOption AddingBusinessProcessSubscriber = 
            new(3, 16, BUSINESS_PROCESSES, "Добавление подписчика бизнес-процесса");

        /// <summary>
        /// Удаление подписчика бизнес-процесса
        /// </summary>
        public static readonly NotifyOption DeletingBusinessProcessSubscriber = 
            new(4, 17, BUSINESS_PROCESSES, "Удаление подписчика бизнес-процесса");

        /// <summary>
        /// Изменение свойств бизнес-процесса
        /// </summary>
        public static readonly NotifyOption ChangingPropertiesBusinessProcess = 
            new(5, 18, BUSINESS_PROCESSES, "Изменение свойств бизнес-процесса");

        /// <summary>
        /// Прикрепление / открепление объекта бизнес-процесса
        /// </summary>
        public static readonly NotifyOption AttachingUnpinningBusinessProcessObject = 
            new(6, 19, BUSINESS_PROCESSES, "Прикрепление / открепление объекта бизнес-процесса");

        /// <summary>
        /// Поступление нового задания
        /// </summary>
        public static readonly NotifyOption Workflow_ReceiptNewAssignment = 
            new(7, 1, WORKFLOW_TASKS, "Поступление нового задания");

        /// <summary>
        /// Принятие задания к исполнению
        /// </summary>
        public static readonly NotifyOption Workflow_AcceptanceAssignmentForExecution = 
            new(8, 2, WORKFLOW_TASKS, "Принятие задания к исполнению");

        /// <summary>
        /// Завершение задания
        /// </summary>
        public static readonly NotifyOption Workflow_CompletionTask = 
            new(9, 3, WORKFLOW_TASKS, "Завершение задания");

        /// <summary>
        /// Приостановка выполнения задания
        /// </summary>
        public static readonly NotifyOption Workflow_SuspendingTaskExecution = 
            new(10, 4, WORKFLOW_TASKS, "Приостановка выполнения задания");

        /// <summary>
        /// Отклонение задания
        /// </summary>
        public static readonly NotifyOption Workflow_RejectionTask = 
            new(11, 5, WORKFLOW_TASKS, "Отклонение задания");

        /// <summary>
        /// Отклонение задания (подпроцесс остановлен)
        /// </summary>
        public static readonly NotifyOption Workflow_JobRejectionBySubprocessStopped = 
            new(12, 6, WORKFLOW_TASKS, "Отклонение задания (подпроцесс остановлен)");

        /// <summary>
        /// Смена исполнителя задания
        /// </summary>
        public static readonly NotifyOption Workflow_ChangeTaskPerformer = 
            new(13, 10, WORKFLOW_TASKS, "Смена исполнителя задания");

        /// <summary>
        /// Отмена задания
        /// </summary>
        public static readonly NotifyOption Workflow_CancelingTask = 
            new(14, 11, WORKFLOW_TASKS, "Отмена задания");

        /// <summary>
        /// Возвращение задания на доработку
        /// </summary>
        public static readonly NotifyOption Workflow_ReturnAssignmentForRevision = 
            new(15, 13, WORKFLOW_TASKS, "Возвращение задания на доработку");

        /// <summary>
        /// Изменение свойств задания
        /// </summary>
        public static readonly NotifyOption Workflow_ChangingTaskProperties = 
            new(16, 21, WORKFLOW_TASKS, "Изменение свойств задания");

        /// <summary>
        /// Прикрепление / открепление объекта задания
        /// </summary>
        public static readonly NotifyOption Workflow_AttachingUnpinningObject = 
            new(17, 22, WORKFLOW_TASKS, "Прикрепление / открепление объекта задания");

        /// <summary>
        /// Поступление нового задания
        /// </summary>
        public static readonly NotifyOption SUPR_ReceiptNewAssignment = 
            new(18, 24, SUPR_ASSIGNMENTS, "Поступление нового задания");

        /// <summary>
        /// Принятие задания к исполнению
        /// </summary>
        public static readonly NotifyOption SUPR_AcceptanceAssignmentForExecution = 
            new(19, 25, SUPR_ASSIGNMENTS, "Принятие задания к исполнению");

        /// <summary>
        /// Отмена задания
        /// </summary>
        public static readonly NotifyOption SUPR_CancelingTask = 
            new(20, 26, SUPR_ASSIGNMENTS, "Отмена задания");

        /// <summary>
        /// Приостановка выполнения задания
        /// </summary>
        public static readonly NotifyOption SUPR_SuspendingTaskExecution = 
            new(21, 27, SUPR_ASSIGNMENTS, "Приостановка выполнения задания");

        /// <summary>
        /// Возобновление выполнения задания
        /// </summary>
        public static readonly NotifyOption SUPR_ResumeTaskExecution = 
            new(22, 28, SUPR_ASSIGNMENTS, "Возобновление выполнения задания");

        /// <summary>
        /// Завершение задания
        /// </summary>
        public static readonly NotifyOption SUPR_CompletionTask = 
            new(23, 29, SUPR_ASSIGNMENTS, "Завершение задания");

        /// <summary>
        /// Отправление задания на доработку (инициатор вернул задание на доработку)
        /// </summary>
        public static readonly NotifyOption SUPR_SendingAssignmentForRevision = 
            new(24, 30, SUPR_ASSIGNMENTS, "Отправление задания на доработку (инициатор вернул задание на доработку)");

        /// <summary>
        /// Передача задания на проверку
        /// </summary>
        public static readonly NotifyOption SUPR_SubmittingTaskForReview = 
            new(25, 31, SUPR_ASSIGNMENTS, "Передача задания на проверку");

        /// <summary>
        /// Задание проверено
        /// </summary>
        public static readonly NotifyOption SUPR_TaskHasBeenVerified = 
            new(26, 32, SUPR_ASSIGNMENTS, "Задание проверено");

        /// <summary>
        /// Возврат задания на доработку (проверяющий вернул задание на доработку)
        /// </summary>
        public static readonly NotifyOption SUPR_ReturnAssignmentForRevision = 
            new(27, 33, SUPR_ASSIGNMENTS, "Возврат задания на доработку (проверяющий вернул задание на доработку)");

        /// <summary>
        /// Смена состояния по причине изменения связанного задания
        /// </summary>
        public static readonly NotifyOption SUPR_ChangeStatusDueToChangeAssociatedTask = 
            new(28, 34, SUPR_ASSIGNMENTS, "Смена состояния по причине изменения связанного задания");

        /// <summary>
        /// Назначение нового проверяющего
        /// </summary>
        public static readonly NotifyOption SUPR_AppointmentNewSupervisor = 
            new(29, 35, SUPR_ASSIGNMENTS, "Назначение нового проверяющего");

        /// <summary>
        /// Добавление замечания
        /// </summary>
        public static readonly NotifyOption CreatingComment = 
            new(30, 40, COMMENT_MANAGEMENT, "Добавление замечания");

        /// <summary>
        /// Изменение состояния замечания
        /// </summary>
        public static readonly NotifyOption ChangeRemarkStatus = 
            new(31, 41, COMMENT_MANAGEMENT, "Изменение состояния замечания");

        /// <summary>
        /// Изменение замечания
        /// </summary>
        public static readonly NotifyOption ChangeRemark = 
            new(32, 42, COMMENT_MANAGEMENT, "Изменение замечания");

        /// <summary>
        /// Ответ на замечание
        /// </summary>
        public static readonly NotifyOption ResponseToCommentHasBeenCreated = 
            new(33, 43, COMMENT_MANAGEMENT, "Ответ на замечание");

        /// <summary>
        /// Закрытие замечания
        /// </summary>
        public static readonly NotifyOption RemarkIsClosed = 
            new(34, 44, COMMENT_MANAGEMENT, "Закрытие замечания");

        /// <summary>
        /// Удаление замечания
        /// </summary>
        public static readonly NotifyOption RemarkHasBeenDeleted = 
            new(35, 45, COMMENT_MANAGEMENT, "Удаление замечания");

        /// <summary>
        /// Поступление мультизадания исполнителям
        /// </summary>
        public static readonly NotifyOption ReceiptMultitasksForPerformers =
            new(36, 46, MULTITASKING_WORKFLOW, "Поступление мультизадания исполнителям");

        /// <summary>
        /// Принятие решения исполнителем
        /// </summary>
        public static readonly NotifyOption DecisionMakingByContractor =
            new(37, 47, MULTITASKING_WORKFLOW, "Принятие решения исполнителем");

        /// <summary>
        /// Выполнение мультизадания
        /// </summary>
        public static readonly NotifyOption ExecuteMultitasking =
            new(38, 48, MULTITASKING_WORKFLOW, "Выполнение мультизадания");

        /// <summary>
        /// Отклонение мультизадания
        /// </summary>
        public static readonly NotifyOption RejectionMultitasking =
            new(40, 50, MULTITASKING_WORKFLOW, "Отклонение мультизадания");

        /// <summary>
        /// Отклонение мультизадания и возврат мультизадания
        /// </summary>
        public static readonly NotifyOption RejectionAndReturnMultitasking =
            new(41, 51, MULTITASKING_WORKFLOW, "Отклонение мультизадания и возврат мультизадания");

        /// <summary>
        /// Изменение списка исполнителей мультизадания
        /// </summary>
        public static readonly NotifyOption ChangingPerformersForMultitasking =
            new(42, 52, MULTITASKING_WORKFLOW, "Изменение списка исполнителей мультизадания");

        /// <summary>
        /// Отмена мультизадания
        /// </summary>
        public static readonly NotifyOption CancelMultitasking =
            new(43, 53, MULTITASKING_WORKFLOW, "Отмена мультизадания");

        /// <summary>
        /// Изменение свойств мультизадания
        /// </summary>
        public static readonly NotifyOption ChangingMultitaskingProperties =
            new(44, 54, MULTITASKING_WORKFLOW, "Изменение свойств мультизадания");

        /// <summary>
        /// Прикрепление / открепление объекта мультизадания
        /// </summary>
        public static readonly NotifyOption AttachingUnpinningMultitaskingObject =
            new(45, 55, MULTITASKING_WORKFLOW, "Прикрепление / открепление объекта мультизадания");

        /// <summary>
        /// Код настройки уведомлений
        /// </summary>
        public int Code { get; }

        /// <summary>
        /// Группа событий
        /// </summary>
        public string GroupName { get; }

        /// <summary>
        /// Событие
        /// </summary>
        public string EventName { get; }

        /// <summary>
        /// The constructor is private, so the static fields of this class are the only instances
        /// and the catalogue is closed. id is the entity identity. Entity&lt;int&gt; compares by
        /// Id, so ids must stay unique. code is the number used by the API and by storage, and
        /// GetByCode looks options up by it. The two numbers differ: Workflow_ReceiptNewAssignment
        /// has id 7 and code 1. Neither sequence is contiguous. Id 39 is unused, and codes 7, 12,
        /// 14, 15, 20, 23, 36–39 and 49 are unused, so a numeric range check cannot replace a
        /// catalogue lookup. Codes must stay unique as well.
        /// </summary>
        private NotifyOption(int id, int code, string groupName, string eventName) : base(id)
        {
            Code = code;
            GroupName = groupName;
            EventName = eventName;
        }

        /// <summary>
        /// This array must stay below the option fields. Static initializers run in textual order,
        /// so if the array came first, every element would be null and the lambda in GetByCode
        /// would throw NullReferenceException on its first call. Every new option must also be
        /// listed here. A field left out of this array cannot be found by GetByCode, so the
        /// controller rejects its code with 404 and shows stored rows for it under placeholder
        /// names.
        /// </summary>
        private static readonly NotifyOption[] _allNotifyOptions =
        [
            CompletionBusinessProcess,
            StoppingBusinessProcess,
            AddingBusinessProcessSubscriber,
            DeletingBusinessProcessSubscriber,
            ChangingPropertiesBusinessProcess,
            AttachingUnpinningBusinessProcessObject,
            Workflow_ReceiptNewAssignment,
            Workflow_AcceptanceAssignmentForExecution,
            Workflow_CompletionTask,
            Workflow_SuspendingTaskExecution,
            Workflow_RejectionTask,
            Workflow_JobRejectionBySubprocessStopped,
            Workflow_ChangeTaskPerformer,
            Workflow_CancelingTask,
            Workflow_ReturnAssignmentForRevision,
            Workflow_ChangingTaskProperties,
            Workflow_AttachingUnpinningObject,
            SUPR_ReceiptNewAssignment,
            SUPR_AcceptanceAssignmentForExecution,
            SUPR_CancelingTask,
            SUPR_SuspendingTaskExecution,
            SUPR_ResumeTaskExecution,
            SUPR_CompletionTask,
            SUPR_SendingAssignmentForRevision,
            SUPR_SubmittingTaskForReview,
            SUPR_TaskHasBeenVerified,
            SUPR_ReturnAssignmentForRevision,
            SUPR_ChangeStatusDueToChangeAssociatedTask,
            SUPR_AppointmentNewSupervisor,
            CreatingComment,
            ChangeRemarkStatus,
            ChangeRemark,
            ResponseToCommentHasBeenCreated,
            RemarkIsClosed,
            RemarkHasBeenDeleted,
            ReceiptMultitasksForPerformers,
            DecisionMakingByContractor,
            ExecuteMultitasking,
            RejectionMultitasking,
            RejectionAndReturnMultitasking,
            ChangingPerformersForMultitasking,
            CancelMultitasking,
            ChangingMultitaskingProperties,
            AttachingUnpinningMultitaskingObject
        ];

        /// <summary>
        /// Получить настройку уведомлений в зависимости от кода
        /// </summary>
        /// <param name="code">Код объекта <see cref="NotifyOption"/></param>
        public static Result<NotifyOption> GetByCode(int code)
        {
            // This is a linear scan over 44 entries. Array.Find returns the first match, so a
            // duplicated code would silently hide the later option with that code.
            var notifyOption = Array.Find(_allNotifyOptions, no => no.Code == code);

            // An unknown code returns a Failure, not an exception. Any int not listed fails the
            // same way, including zero and negative values. The message includes the code and
            // becomes the body of the controller's 404 response.
            if (notifyOption == null)
                return Result.Failure<NotifyOption>($"Настройка уведомлений с кодом \"{code}\" не существует");

            // The shared static instance is returned, not a copy. All its properties are get-only,
            // so callers cannot change the catalogue through it.
            return Result.Success(notifyOption);
        }
    }
}
