namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Коды уведомлений об этапах согласования
    /// </summary>
    public enum WFNotifyCode
    {
        /// <summary>
        /// Пришло время задания
        /// </summary>
        TaskComeToExecutor = 1,
        
        /// <summary>
        /// Задание принято
        /// </summary>
        TaskAccepted = 2,
        
        /// <summary>
        /// Задание выполнено
        /// </summary>
        TaskDone = 3,
        
        /// <summary>
        /// Уточнение
        /// </summary>
        ThereAreQuestions = 4,

        /// <summary>
        /// Возврат
        /// </summary>
        Refuse = 5,
        
        /// <summary>
        /// Возврат бп проспавшему
        /// </summary>
        RefuseAndStop = 6,
        
        /// <summary>
        /// Уведомить участника согласования или автора задания о том,
        /// что заканчивается (истекло) время выполнения задания
        /// </summary>
        ExecutorDelayedTask = 7,
        
        /// <summary>
        /// Бизнес-процесс завершен
        /// </summary>
        BPDone = 8,
        
        /// <summary>
        /// Бизнес-процесс остановлен
        /// </summary>
        BPStoped = 9,
        
        /// <summary>
        /// Замена исполнителя задания
        /// </summary>
        ExecutorWasChanged = 10,
        
        /// <summary>
        /// Отмена задания
        /// </summary>
        TaskCancelled = 11,

        /// <summary>
        /// Сообщения, посылаемые автором БП
        /// </summary>
        BPUserMessage = 12,

        /// <summary>
        /// Возврат задания
        /// </summary>
        TaskReturned = 13,

        /// <summary>
        /// Циклический возврат от исполнителя исполнителю
        /// </summary>
        RecursiveReturn = 14,
                
        /// <summary>
        /// Value 15 has no description. Codes here are explicit, so a new code must take an unused
        /// number rather than the next position.
        /// </summary>
        SimpleMessage = 15,

        /// <summary>
        /// Добавление подписчика на БП
        /// </summary>
        AddSubscriber = 16,

        /// <summary>
        /// Удаление подписчика БП
        /// </summary>
        DelSubscriber = 17,

        /// <summary>
        /// Изменить свойства процесса согласования
        /// </summary>
        ChangePropBP = 18,

        /// <summary>
        /// Добавить документ к процессу согласования
        /// </summary>
        AddObjectBP = 19,

        /// <summary>
        /// Удалить документ из процесса согласования
        /// </summary>
        DelObjectBP = 20,

        /// <summary>
        /// Изменить задание
        /// </summary>
        TaskChangeProp = 21,

        /// <summary>
        /// Добавить документ к спецзаданию
        /// </summary>
        TaskAddObject = 22,

        /// <summary>
        /// Удалить документ из спецзадания
        /// </summary>
        TaskDelObject = 23,

        /// <summary>
        /// Новое задание на исполнение
        /// </summary>
        SuprNewTask = 24,

        /// <summary>
        /// Задание на исполнение выполнено
        /// </summary>
        SuprTaskPerformed = 25,

        /// <summary>
        /// Отмена задания на исполнение
        /// </summary>
        SuprTaskCancelled = 26,

        /// <summary>
        /// Задание на исполнение приостановлено
        /// </summary>
        SuprTaskPaused = 27,

        /// <summary>
        /// Возобновление задания на исполнение
        /// </summary>
        SuprTaskResumed = 28,

        /// <summary>
        /// Выполнение задания на исполнение завершено
        /// </summary>
        SuprTaskCompleted = 29,

        /// <summary>
        /// Возврат задания на доработку
        /// </summary>
        SuprTaskRework = 30,

        /// <summary>
        /// Отправить задание на проверку
        /// </summary>
        SuprTaskChecking = 31,

        /// <summary>
        /// Задание на проверку выполнено
        /// </summary>
        SuprTaskCheckingDone = 32,

        /// <summary>
        /// Задание на доработку выполнено
        /// </summary>
        SuprTaskCheckingRework = 33,

        /// <summary>
        /// Распространение изменений по каскаду заданий
        /// </summary>
        SuprTaskCascadeChange = 34,

        /// <summary>
        /// Смена проверяющего
        /// </summary>
        SuprCheckerChanged = 35,

        /// <summary>
        /// Note events occupy 40 to 45, and 36 to 39 are unassigned. SendNoteNotification and
        /// InitRecipientList take these same WFNotifyCode values, so note and workflow events share
        /// one code space.
        /// </summary>
        NoteCreated = 40,
        NoteStateChanged = 41,
        NoteModified = 42,
        NoteResponded = 43,
        NoteClosed = 44,
        /// <summary>
        /// NoteDeleted (45) is followed by MultiTaskComeToExecutor (46). Value 49 is unassigned,
        /// between MultiTaskDone (48) and MultiTaskRefuse (50).
        /// </summary>
        NoteDeleted = 45,

        /// <summary>
        /// Пришло время задания
        /// </summary>
        MultiTaskComeToExecutor = 46,

        /// <summary>
        /// Принять решение
        /// </summary>
        MultiTaskDecide = 47,

        /// <summary>
        /// Задание выполнено
        /// </summary>
        MultiTaskDone = 48,
        
        /// <summary>
        /// Возврат
        /// </summary>
        MultiTaskRefuse = 50,

        /// <summary>
        /// Возврат бп проспавшему
        /// </summary>
        MultiTaskRefuseAndReturn = 51,

        /// <summary>
        /// Исполнители изменены
        /// </summary>
        MultiTaskExecutorsListChanged = 52,

        /// <summary>
        /// Задание отменено
        /// </summary>
        MultiTaskCancelled = 53,

        /// <summary>
        /// Изменить задание
        /// </summary>
        MultiTaskChangeProp = 54,

        /// <summary>
        /// Добавить документ к спецзаданию
        /// </summary>
        MultiTaskAddObject = 55,

        /// <summary>
        /// Удалить документ из спецзадания
        /// </summary>
        MultiTaskDelObject = 56
    }
}
