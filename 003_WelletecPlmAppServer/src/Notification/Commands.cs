namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Команды
    /// </summary>
    public enum Commands
    {
        /// <summary>
        /// Открыть объект в PlmClient
        /// </summary>
        OpenObject = 1,
        
        /// <summary>
        /// Открыть множество объектов в PlmClient
        /// </summary>
        OpenObjects = 2,

        /// <summary>
        /// Автозапуск клиента со вкладкой "Задания"
        /// </summary>
        OpenTasks = 3,
        
        /// <summary>
        /// Автозапуск клиента со вкладкой "Бизнес-процессы"
        /// </summary>
        OpenBPs = 4,
        
        /// <summary>
        /// Принять
        /// </summary>
        WFAccept = 5,
        
        /// <summary>
        /// Отменить
        /// </summary>
        WFCancel = 6,
        
        /// <summary>
        /// Отказаться
        /// </summary>
        WFRefuse = 7,
        
        /// <summary>
        /// Выполнить
        /// </summary>
        WFPerform = 8,
        
        /// <summary>
        /// Уточнить
        /// </summary>
        WFQuestions = 9,
        
        /// <summary>
        /// Установка дедлайна
        /// </summary>
        WFDeadline = 10,
        
        /// <summary>
        /// Установка исполнителя
        /// </summary>
        WFSetExecutor = 11,

        /// <summary>
        /// Отправить письмо будто заканчивается время задания
        /// </summary>
        WFMailTo = 12,

        /// <summary>
        /// Отправить письмо будто заканчивается время задания
        /// </summary>
        AppMailTo = 13,

        /// <summary>
        /// Отправить почту
        /// </summary>
        MailTo = 14,
        
        /// <summary>
        /// Открыть объект для вынесения замечания
        /// </summary>
        CheckOutObject = 15,
        
        /// <summary>
        /// Открыть ссылку на справочную информацию
        /// </summary>
        Help = 16,

        /// <summary>
        /// открыть почту
        /// </summary>
        WFMailOpen = 17,

        /// <summary>
        /// Прекратить подписку на уведомления
        /// </summary>
        StopSubscription = 18
    }
}
