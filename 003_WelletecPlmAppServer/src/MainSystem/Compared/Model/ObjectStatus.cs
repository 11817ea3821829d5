namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// Перечисление статусов объекта
    /// </summary>
    public enum ObjectStatus
    {
        /// <summary>
        /// Values are implicit from 0. osUndefined is the default and osExcluded is 5.
        /// </summary>
        osUndefined,      // не определен
        osNew,            // новый
        ocCannotCompared, // сравнение провести не успешно
        osIdentical,      // нет изменений
        osModified,       // атрибуты изменились
        osExcluded        // не включен в сравнение
    }
}
