using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Интфейс для взаимодействия с элеменатми импорта
    /// </summary>
    [ServiceContract]
    public interface IDataImportContract
    {
        /// <summary>
        ///Начинает импорт данных.
        /// </summary>
        /// <param name="stDBName">База данных PLM-системы.</param>
        /// <param name="stFileName">Файл с данными импорта.</param>
        /// <param name="stData"> Язык имеющегося файла данных для импорта в выбранную факторию.</param>
        /// <returns>Внутренний идентификатор потока процесса импорта.</returns>
        [OperationContract]
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        object BeginImport(string stDBName, string stFileName, string stData);

        /// <summary>
        ///Отменяет процесс импорта.
        /// </summary>
        /// <param name="inIdThread">Идентификатор потока процесса импорта.</param>
        [OperationContract]
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        void CancelImport(int inIdThread);

        /// <summary>
        /// Возвращает информацию о процессе импорта.
        /// </summary>
        /// <param name="inIdThread">Идентификатор потока процесса импорта.</param>
        /// <param name="inStatus">Код статуса процесса импорта (0 - выполнение, 1 - завершение, 2 - ошибка).</param>
        /// <param name="stLog">Журнал результата импорта.</param>
        /// <param name="inCurrentPozition">Число выполненных операций импорта.</param>
        /// <param name="inAmountOperation">Число операций импорта.</param>
        [OperationContract]
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        void GetInfoAboutImport(int inIdThread, out object inStatus, out object stLog, out object inCurrentPozition, out object inAmountOperation);

        /// <summary>
        ///Приостанавливает процесс импорта.
        /// </summary>
        /// <param name="inIdThread">Идентификатор потока процесса импорта.</param>
        [OperationContract]
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        void PauseImport(int inIdThread);

        /// <summary>
        ///Возобновляет прерванный процесс импорта.
        /// </summary>
        /// <param name="inIdThread">Идентификатор потока процесса импорта</param>
        [OperationContract]
        [Obsolete("Метод API устарел. Функциональность импорта внешних данных в базу данных не поддерживается.")]
        void ResumeImport(int inIdThread);
    }
}
