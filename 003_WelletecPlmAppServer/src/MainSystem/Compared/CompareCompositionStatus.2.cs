namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Статусы, присваемые ссылкам, в процессе сравнения
    /// </summary>
    public enum CompareCompositionStatus
    {
        /// <summary>
        /// Ссылка новая
        /// </summary>
        ccNew,

        /// <summary>
        /// Подсостав является точной копией сравниваемого
        /// </summary>
        ccEqual,

        /// <summary>
        /// Состав равен, но версия отличается
        /// </summary>
        ccVersion,

        /// <summary>
        /// Подсостав является копией сравниваемого с изменениями
        /// </summary>
        ccModify,

        /// <summary>
        /// Ссылка удалена
        /// </summary>
        ccRemove
    }
}
