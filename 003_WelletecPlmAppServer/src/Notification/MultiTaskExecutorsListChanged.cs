namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Тип изменения списка исполнителей
    /// </summary>
    public enum MultiTaskExecutorsListChanged
    {
        /// <summary>
        /// Нет изменений
        /// </summary>
        None,
        
        /// <summary>
        /// Добавлен
        /// </summary>
        Add,
        
        /// <summary>
        /// Удален
        /// </summary>
        Remove,
        
        /// <summary>
        /// Заменен
        /// </summary>
        Edit
    }
}
