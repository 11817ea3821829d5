namespace Welletec.Plm.AppServer.Contracts.Enums.Workflow
{
    /// <summary>
    /// Every value is explicit, so keep the numbers fixed. Completed (4) and Accomplished (8) share
    /// a description but are separate states.
    /// </summary>
    public enum TaskStates
    {
        New = 0,                // Новый. Создан, но еще не назначен никому
        Assigned = 1,           // Назначен. Назначен, но еще не стартован
        InProcess = 2,          // В процессе. Для завершения отрицательно обработанного задания
        Suspended = 3,          // Приостановлен. Находится на паузе
        Completed = 4,          // Выполнен
        InArchive = 5,          // В архиве
        Canceled = 6,           // Аннулирован
        Scheduled = 7,          // Запланирован
        Accomplished = 8,       // Выполнен
        UnderCheck = 9          // На проверке
    }
}
