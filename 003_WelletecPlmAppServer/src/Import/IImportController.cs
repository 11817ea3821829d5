namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// Интерфейс внутреннего конроллера загрузки пакетов в базу данных.
    /// </summary>
    /// <remarks>Нужен для того чтобы типы реализующие этот интерфейс могли использоваться как тип для IoC.
    /// В данном случае интерфейс реализуется только классом <see cref="ImportController"/>.</remarks>
    internal interface IImportController
    {
        /// <summary>
        /// Добавление сообщения об ошибке во время импорта.
        /// </summary>
        /// <param name="code">Код сообщения.</param>
        /// <param name="message">Текст сообщения.</param>
        void AddMessage(int code, string message);

        /// <summary>
        /// Установка общего количества операций при импорте объектов из пакета.
        /// </summary>
        /// <param name="count">Общее количество операций.</param>
        void SetTotalOperations(int count);

        /// <summary>
        /// Инкремент счетчика для процента выполнения.
        /// </summary>
        void IncrementOperationCounter();

        /// <summary>
        /// Проверка состояния импорта и обработка пауз или возникших ошибок.
        /// </summary>
        void HandleLifecycle();
    }
}
