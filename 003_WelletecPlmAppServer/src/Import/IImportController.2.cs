using System.Collections.Concurrent;
using System.Xml.Serialization;
using Welletec.Plm.Common;
using Welletec.Plm.ServerCommon;
using Welletec.Plm.DbAccess;
using System.ServiceModel;
using Welletec.Plm.Common.Service;
using Welletec.Plm.AppServer.ConfigServer;
using Welletec.Plm.AppServer.Signatures;
using Welletec.Plm.AppServer.DocSchema;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.BusinessObject;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// Интерфейс внутреннего контроллера импорта.
    /// </summary>
    internal interface IImportController
    {
        /// <summary>
        /// Добавить сообщение.
        /// </summary>
        /// <param name="code">Код сообщения.</param>
        /// <param name="message">Текст сообщения.</param>
        void AddMessage(int code, string message);

        /// <summary>
        /// Установить общее количество операций.
        /// </summary>
        /// <param name="count">Количество операций.</param>
        void SetTotalOperations(int count);

        /// <summary>
        /// Увеличить счётчик операций.
        /// </summary>
        void IncrementOperationCounter();

        /// <summary>
        /// Обработать жизненный цикл импорта.
        /// </summary>
        void HandleLifecycle();
    }
}
