namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Тип изменения для пакетов События изменения субъектов доступа.
    /// </summary>
    public enum ChangeSubjectAccessType
    {
        /// <summary>
        /// Создание субъекта доступа.
        /// </summary>
        Create,

        /// <summary>
        /// Удаление субъекта доступа.
        /// </summary>
        Delete,
        
        /// <summary>
        /// Изменение субъекта доступа.
        /// </summary>
        Modify
    }
}
