namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Типы параметров, которые сравниваются
    /// </summary>
    public enum ComparedEntityType
    {
        /// <summary>
        /// Ошибка
        /// </summary>
        cutError,

        /// <summary>
        /// Версии
        /// </summary>
        cutVersion,

        /// <summary>
        /// Создатели
        /// </summary>
        cutCreator,

        /// <summary>
        /// Идентификаторы
        /// </summary>
        cutIdent,

        /// <summary>
        /// Количество
        /// </summary>
        cutQuantity,

        /// <summary>
        /// Состояние
        /// </summary>
        cutState,

        /// <summary>
        /// Атрибуты
        /// </summary>
        cutAttribute,

        /// <summary>
        /// Атрибуты связи
        /// </summary>
        cutLinkAttribute
    }
}
