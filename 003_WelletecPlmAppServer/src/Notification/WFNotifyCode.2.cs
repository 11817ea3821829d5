using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Тип оповещения
    /// </summary>
    public enum WFNotifyCode
    {
        /// <summary>
        /// Задание приходит исполнителю
        /// </summary>
        TaskComeToExecutor = 1,

        /// <summary>
        /// Задание принято к выполнению
        /// </summary>
        TaskAccepted = 2,

        /// <summary>
        /// Задание выполнено
        /// </summary>
        TaskDone = 3,

        /// <summary>
        /// Исполнитель задание задал вопрос по проекту
        /// </summary>
        ThereAreQuestions = 4,

        /// <summary>
        /// Исполнитель отказался от задания
        /// </summary>
        Refuse = 5,

        /// <summary>
        /// Процесс остановлен за отказ
        /// </summary>
        RefuseAndStop = 6,

        /// <summary>
        /// Исполнитель, взявший задание в работу, просрочил срок выполнения
        /// </summary>
        ExecutorDelayedTask = 7,

        /// <summary>
        /// Процесс успешно завершен
        /// </summary>
        BPDone = 8,

        /// <summary>
        /// Процесс остановлен
        /// </summary>
        BPStoped = 9,

        /// <summary>
        /// Произошла замена исполнителя
        /// </summary>
        ExecutorWasChanged = 10,

        /// <summary>
        /// Задание отменено
        /// </summary>
        TaskCancelled = 11,

        /// <summary>
        /// Пользовательское оповещение о бизнес-процессе
        /// </summary>
        BPUserMessage = 12,

        /// <summary>
        /// Задание было возвращено на доработку, режим обычного отказа
        /// </summary>
        TaskReturned = 13,

        /// <summary>
        /// Возврат на доработку до последнего состояния
        /// </summary>
        RecursiveReturn = 14,

        /// <summary>
        /// Простое сообщение
        /// </summary>
        SimpleMessage = 15,

        /// <summary>
        /// Добавлен подписчик
        /// </summary>
        AddSubscriber = 16,

        /// <summary>
        /// Удален подписчик
        /// </summary>
        DelSubscriber = 17,

        /// <summary>
        /// Изменились параметры процесса
        /// </summary>
        ChangePropBP = 18,

        /// <summary>
        /// Добавлен присоединенный объект к процессу
        /// </summary>
        AddObjectBP = 19,

        /// <summary>
        /// Удален присоединенный объект от процесса
        /// </summary>
        DelObjectBP = 20,

        /// <summary>
        /// Изменились параметры задания
        /// </summary>
        TaskChangeProp = 21,

        /// <summary>
        /// Добавлен присоединенный объект к заданию
        /// </summary>
        TaskAddObject = 22,

        /// <summary>
        /// Удален присоединенный объект от задания
        /// </summary>
        TaskDelObject = 23,

        /// <summary>
        /// Свободное задание доступно исполнителям
        /// </summary>
        SuprNewTask = 24,

        /// <summary>
        /// Свободное задание выполнено
        /// </summary>
        SuprTaskPerformed = 25,

        /// <summary>
        /// Свободное задание отменено
        /// </summary>
        SuprTaskCancelled = 26,

        /// <summary>
        /// Свободное задание приостановлено
        /// </summary>
        SuprTaskPaused = 27,

        /// <summary>
        /// Свободное задание возобновлено
        /// </summary>
        SuprTaskResumed = 28,

        /// <summary>
        /// Свободное задание завершено
        /// </summary>
        SuprTaskCompleted = 29,

        /// <summary>
        /// Свободное задание возвращено версии на доработку
        /// </summary>
        SuprTaskRework = 30,

        /// <summary>
        /// Свободное задание выполнено и передано на проверку
        /// Как правило, этот тип оповещения посылается определенной проверяющей персоне
        /// </summary>
        SuprTaskChecking = 31,

        /// <summary>
        /// Выполнение свободного задания проверено
        /// </summary>
        SuprTaskCheckingDone = 32,

        /// <summary>
        /// По результатам проверки свободное задание возвращено исполнителю на корректировку
        /// </summary>
        SuprTaskCheckingRework = 33,

        /// <summary>
        /// Каскадное изменение статуса/состояния
        /// </summary>
        SuprTaskCascadeChange = 34,

        /// <summary>
        /// Изменился проверяющий, его отключили
        /// </summary>
        SuprCheckerChanged = 35,

        /// <summary>
        /// Создано замечание
        /// </summary>
        NoteCreated = 40,

        /// <summary>
        /// Изменился статус замечания
        /// </summary>
        NoteStateChanged = 41,

        /// <summary>
        /// Изменились параметры замечания
        /// </summary>
        NoteModified = 42,

        /// <summary>
        /// На замечание дан ответ
        /// </summary>
        NoteResponded = 43,

        /// <summary>
        /// Замечание снято, требования выполнены
        /// </summary>
        NoteClosed = 44,

        /// <summary>
        /// Замечание удалено
        /// </summary>
        NoteDeleted = 45,

        /// <summary>
        /// Многозадачка направлена исполнителю
        /// </summary>
        MultiTaskComeToExecutor = 46,

        /// <summary>
        /// Многозадачка возвращена на доработку
        /// </summary>
        MultiTaskDecide = 47,

        /// <summary>
        /// Многозадачка выполнена
        /// </summary>
        MultiTaskDone = 48,

        /// <summary>
        /// Многозадачка возвращена на доработку
        /// </summary>
        MultiTaskRefuse = 50,

        /// <summary>
        /// Многозадачка возвращена на доработку
        /// </summary>
        MultiTaskRefuseAndReturn = 51,

        /// <summary>
        /// Изменился список исполнителей многозадачи
        /// </summary>
        MultiTaskExecutorsListChanged = 52,

        /// <summary>
        /// Многозадачка отменена
        /// </summary>
        MultiTaskCancelled = 53,

        /// <summary>
        /// Изменились параметры многозадачи
        /// </summary>
        MultiTaskChangeProp = 54,
        
        /// <summary>
        /// Добавлен присоединенный объект к заданию
        /// </summary>
        MultiTaskAddObject = 55,

        /// <summary>
        /// Удален присоединенный объект от задания
        /// </summary>
        MultiTaskDelObject = 56
    }
}
