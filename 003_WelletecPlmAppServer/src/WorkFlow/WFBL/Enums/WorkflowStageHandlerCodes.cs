namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Unknown is -1, so default(WorkflowStageHandlerCodes) is Consider (0), not Unknown. Codes run
    /// 0 to 12 without gaps. They do not match StageStatesCodes, where Consider is 2 and Refused is
    /// 6, so a numeric cast between the two enums yields different names.
    /// </summary>
    public enum WorkflowStageHandlerCodes
    {
        /// <summary>
        /// Обработчик не выбран
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Взять на рассмотрение
        /// </summary>
        Consider = 0,        //Взять на рассмотрение
        /// <summary>
        /// Отрассмотрено
        /// </summary>
        Examined = 1,        //Отрассмотрено
        /// <summary>
        /// Согласовать
        /// </summary>
        Coordinated = 2,     //Согласовать
        /// <summary>
        /// Отказать
        /// </summary>
        Refused = 3,         //Отказать
        /// <summary>
        /// Этап добавлен
        /// </summary>
        AddObj = 4,          //Этап добавлен
        /// <summary>
        /// Назначены исполнители
        /// </summary>
        SetUser = 5,         //Назначены исполнители
        /// <summary>
        /// Этап удален
        /// </summary>
        DelObj = 6,          //Этап удален
        /// <summary>
        /// Проведена корректировка этапа
        /// </summary>
        ChngActuated = 7,    //Проведена корректировка этапа
        /// <summary>
        /// Отправить на доработку
        /// </summary>
        RefusedAndReturned = 8, //Отправить на доработку
        /// <summary>
        /// Подпроцесс присоединен
        /// </summary>
        AttachBP = 9,     //Подпроцесс присоединен
        /// <summary>
        /// Подпроцесс отсоединен
        /// </summary>
        DetachBP = 10,     //Подпроцесс отсоединен
        /// <summary>
        /// Принять решение
        /// </summary>
        SetDecision = 11,
        /// <summary>
        /// Выдать исполнителям
        /// </summary>
        IssuedToWorkers = 12,
    }
}
