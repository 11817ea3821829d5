using Welletec.Plm.AppServer.Import;
using Welletec.Plm.AppServer.Service;
using System;

namespace AppServer.Import
{
    /// <summary>
    /// Starts and controls data import sessions, which are identified by a session Guid.
    /// </summary>
    public interface IImportService
    {
        /// <summary>
        /// Запускает процесс импорта на основании всех переданных данных
        /// </summary>
        /// <param name="context">Контекст операции, в рамках которой выполняется метод.</param>
        /// <param name="fileName">Имя файла модели данных без полного адреса</param>
        /// <param name="xmlData">Содержимое файла модели данных</param>
        ImportStatus StartImport(ServiceOperationContext context, string fileName, string xmlData);

        /// <summary>
        /// Insturct the import process to pause
        /// </summary>
        /// <param name="sessionId">Session identifier.</param>
        /// <returns>Returns <c>true</c> if the request has been accepted, <c>false</c> otherwise.</returns>
        bool TryPauseImport(Guid sessionId);

        /// <summary>
        /// Instructs the import process to resume import if paused
        /// </summary>
        /// <param name="sessionId">Session identifier.</param>
        bool TryResumeImport(Guid sessionId);

        /// <summary>
        /// Instructs the import process to stop and cease import if possible
        /// </summary>
        /// <param name="sessionId">Session identifier.</param>
        bool TryCancelImport(Guid sessionId);
        /// <summary>
        /// Reports whether an import session with this id is currently running.
        /// </summary>
        bool IsRunningImport(Guid sessionId);
    }
}
