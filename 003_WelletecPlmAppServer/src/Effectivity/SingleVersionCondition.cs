namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Информация о признаке выбора единственной/пследней версии для сводного действия
    /// </summary>
    public enum SingleVersionCondition
    {
        /// <summary>
        /// Не выбирать единственную версию
        /// </summary>
        NotSelectSingleVersion = 0,

        /// <summary>
        /// Последняя версия - по максимальной дате создания
        /// </summary>
        LastDateOfCreate,

        /// <summary>
        /// Последняя версия - по максимальной дате редактирования
        /// </summary>
        LastChangeDate,

        /// <summary>
        /// Последняя версия - по максимальному номеру
        /// </summary>
        LastNumber
    }
}
