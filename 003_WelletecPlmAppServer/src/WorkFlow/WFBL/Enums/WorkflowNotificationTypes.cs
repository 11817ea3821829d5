namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// No member has value 0, so a defaulted field holds a value with no name and Enum.IsDefined
    /// returns false for it. The number in a member's name does not always equal its value.
    /// nt24_TaskReturned is 13, nt25_RecursiveReturn is 14 and nt26_SimpleMessage is 15, while nt1
    /// to nt12 match their values. From nt46 onward name and value match again, and values 16 to 45
    /// are unused. Members 46 to 55 relate to group tasks. Look a member up by its value or by its
    /// name, never by deriving one from the other.
    /// </summary>
    public enum WorkflowNotificationTypes
    {
        /// <summary>
        /// Назначено задание
        /// </summary>
        nt1_TaskConsider = 1,   //назначено задание
        /// <summary>
        /// Выполнено задание (Рассмотрено)
        /// </summary>
        nt2_TaskExamined = 2,  //Выполнено задание (Рассмотрено)
        /// <summary>
        /// Выполнено задание (Согласовано)
        /// </summary>
        nt3_TaskCoordinated = 3,  //Выполнено задание (Согласовано)
        /// <summary>
        /// Выполнено задание (Ответ дан)
        /// </summary>
        nt4_TaskAnswer = 4,  //Выполнено задание (Ответ дан)
        /// <summary>
        /// Выполнено задание (Отказано)
        /// </summary>
        nt5_TaskRefused = 5,  //Выполнено задание (Отказано)
        /// <summary>
        /// Выполнено задание (Отказано и заморожено)
        /// </summary>
        nt6_TaskRefusedAndFrozen = 6, //Выполнено задание (Отказано и заморожено)
        /// <summary>
        /// Истек срок выполнения задания
        /// </summary>
        nt7_TaskExpired = 7,   //истек срок выполнения задания
        /// <summary>
        /// Процесс завершен
        /// </summary>
        nt8_RouteFinish = 8,    //процесс завершен
        /// <summary>
        /// Процесс заморожен
        /// </summary>
        nt9_RouteFrozen = 9,    //процесс заморожен
        /// <summary>
        /// Назначен исполнитель этапа процесса
        /// </summary>
        nt10_SetTaskExecutor = 10,   //назначен исполнитель этапа процесса
        /// <summary>
        /// Задание отменено
        /// </summary>
        nt11_TaskCanceled = 11,      //задание отменено
        /// <summary>
        /// Сообщение пользователю
        /// </summary>
        nt12_UserMessage = 12,    //сообщение пользователю
        /// <summary>
        /// Назначено задание на доработку
        /// </summary>
        nt24_TaskReturned = 13,      //Назначено задание на доработку
        /// <summary>
        /// Рекурсивный возврат
        /// </summary>
        nt25_RecursiveReturn = 14,   //рекурсивный возврат
        /// <summary>
        /// Простой тип сообщения (для рассылки только пользователям)
        /// </summary>
        nt26_SimpleMessage = 15,     //Простой тип сообщения (для рассылки только пользователям)
        /// <summary>
        /// Произведено действие по групповому заданию
        /// </summary>
        nt46_multitask_performed = 46,    //Произведено действие по групповому заданию
        /// <summary>
        /// Принято решение по групповому заданию
        /// </summary>
        nt47_multitask_decision = 47,    //Принято решение по групповому заданию
        /// <summary>
        /// Групповое задание успешно завершено
        /// </summary>
        nt48_multitask_coordinated = 48,    //Групповое задание успешно завершено
        /// <summary>
        /// Решение приостановлено в Групповом задании
        /// </summary>
        nt49_multitask_paused = 49,    //Решение приостановлено в Групповом задании
        /// <summary>
        /// Отказать
        /// </summary>
        nt50_multitask_Refused = 50,    //Отказать
        /// <summary>
        /// Отказать и заморозить Групповое задание
        /// </summary>
        nt51_multitask_RefusedAndFrozen = 51,    //Отказать и заморозить Групповое задание
        /// <summary>
        /// Назначены исполнители
        /// </summary>
        nt52_multitask_setworker = 52,    //Назначены исполнители
        /// <summary>
        /// Групповое задание отменено
        /// </summary>
        nt53_multitask_cancelled = 53,    //Групповое задание отменено
        /// <summary>
        /// Свойство изменено
        /// </summary>
        nt54_multitask_property_changed = 54,   //Свойство изменено
        /// <summary>
        /// Присоединен/отсоединен объект 
        /// </summary>
        nt55_multitask_attached_deattached_object = 55   //Присоединен/отсоединен объект 
    }
}
