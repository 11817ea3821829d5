using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;
using System.Collections.Generic;
using System.IO;

namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// Low-level storage step behind IFileManager.Save for secondary views. It reports the new
    /// entry and the entries that are now outdated, and leaves their removal to the caller.
    /// </summary>
    public interface ISecondaryViewFileStorage
    {
        /// <summary>
        /// Сохраняет файл альтернативного представления объекта.
        /// </summary>
        /// <param name="inputView">Файл-пример альтернативного представления.</param>
        /// <param name="content">Поток данных.</param>
        /// <param name="location">Новое местоположение.</param>
        /// <param name="savedContent">Информация о сохранённом файловом объекте.</param>
        /// <param name="outdatedContent">Информация о файловых объектах для удаления.</param>
        [ComExportIgnore]
        void Save((int DocumentId, string DocumentType, FileProperties Content) inputView, Stream content, (int DocumentId, int VersionId, string DocumentType, FileProperties.Crc32 Crc, long Size, FileArchiveId? NewArchiveId, int ReplacingId) location, out (int ObjectId, FileArchiveObjectId? NewEntryId) savedContent, out ICollection<(FileArchiveObjectId Id, long Size)> outdatedContent);
    }
}
