namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Статусы объектов при сравнении вида составов
    /// </summary>
    public enum ObjectStatus
    {
        /// <summary>
        /// Статус не определён или не присвоен
        /// </summary>
        osUndefined = 0,

        /// <summary>
        /// В результате сравнения объект определён как объект, добавленный в состав
        /// </summary>
        osNew = 1,

        /// <summary>
        /// Объект доступен только в конечном эталоне, показывается только для информации
        /// </summary>
        ocCannotCompared = 2,

        /// <summary>
        /// Объект определён как идентичный
        /// </summary>
        osIdentical = 3,

        /// <summary>
        /// Объект определён как модифицированный
        /// </summary>
        osModified = 4,

        /// <summary>
        /// Объект определён как исключённый
        /// </summary>
        osExcluded = 5
    }
}
