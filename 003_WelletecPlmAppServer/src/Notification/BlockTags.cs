namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Коды подстановочных параметров внутри шаблонов
    /// </summary>
    public enum BlockTags
    {
        /// <summary>
        /// Сообщение пользователя
        /// </summary>
        UserMsg = 0,
        
        /// <summary>
        /// Описание задачи
        /// </summary>
        Task = 1,
        
        /// <summary>
        /// Описание бизнес-процесса
        /// </summary>
        BP = 2,
        
        /// <summary>
        /// Прикрепленные объекты
        /// </summary>
        LinkedObj = 3,
        
        /// <summary>
        /// Дополнительная информация
        /// </summary>
        Details = 4,

        /// <summary>
        /// Дополнительная информация ()ШАБЛОН УТОЧНЕНИЯ АВТОРА ЗАДАНИЯ) 
        /// </summary>
        Info = 5,
        
    }
}
