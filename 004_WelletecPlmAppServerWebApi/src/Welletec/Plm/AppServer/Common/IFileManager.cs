using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.IO;

namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// Contract for the file records and file contents of versioned objects: saving, fetching,
    /// deleting and auditing them, and getting them ready for extraction.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
        /// The four location properties are read-only here, so callers cannot reconfigure storage
        /// roots through this interface.
        /// </summary>
        string DriveLetter { get; }
        string FileDir { get; }
        string TempDir { get; }
        string UserDir { get; }

        /// <summary>
        /// Добавляет запись файловой версии в базу данных.
        /// </summary>
        /// <param name="file">Добавляемая файловой версия.</param>
        /// <param name="versionId">Идентификатор версии объекта.</param>
        /// <returns>Результат метода.</returns>
        PdmFile Add(PdmFile file, int? versionId = default);

        /// <summary>
        /// Добавляет запись рабочей версии файла в базу данных.
        /// </summary>
        /// <param name="file">Добавляемая рабочая версия файла.</param>
        /// <param name="versionId">Идентификатор версии объекта.</param>
        /// <returns>Результат метода.</returns>
        PdmProjectFile Add(PdmProjectFile file, int? versionId = default);

        /// <summary>
        /// Takes an optional error so that the same audit call can record both a successful and a
        /// failed deletion; null is the default.
        /// </summary>
        void AuditDeletion(int projectId, IPdmFile file, DocumentFileStoreItemKey key, Exception error = null);
        /// <summary>
        /// Takes an optional error so that the same audit call can record both a successful and a
        /// failed save; null is the default.
        /// </summary>
        void AuditSaving(int projectId, IPdmFile file, DocumentFileStoreItemKey key, Exception error = null);

        /// <summary>
        /// Удаляет рабочую версию файла.
        /// </summary>
        /// <param name="file">Удаляемая версия файла.</param>
        /// <returns>Результат метода.</returns>
        PdmProjectFile Delete(PdmProjectFile file);

        /// <summary>
        /// Удаляет объект архива.
        /// </summary>
        /// <param name="entryId">Идентификатор объекта.</param>
        /// <param name="size">Размер объекта.</param>
        void DeleteFromArchive(FileArchiveObjectId entryId, long size);

        /// <summary>
        /// Удаляет файловый объект из архива.
        /// </summary>
        /// <param name="entryId">Идентификатор файлового объекта.</param>
        void DeleteFromArchive(FileArchiveObjectId entryId);

        /// <summary>
        /// Удаляет из базы данных и с диска неиспользуемые файлы.
        /// </summary>
        /// <param name="localname">Имя локального файла.</param>
        /// <param name="userFileDir">Каталог хранения локальных файлов.</param>
        void DeleteUnusedLocalDir(string localname, string userFileDir = null);

        /// <summary>
        /// Возвращает список рабочих версий файлов, извлечённых на редактирование в текущем проекте.
        /// </summary>
        /// <param name="projectId">Идентификатор проекта.</param>
        /// <param name="documents">Объекты, для которых выполняется запрос.</param>
        /// <returns>Список рабочих версий файлов, извлечённых на редактирование в текущем проекте.</returns>
        IEnumerable<PdmProjectFile> GetCheckOutFiles(int projectId, ICollection<int> documents = null);

        /// <summary>
        /// Возвращает список рабочих версий файла для указанного локального файла.
        /// </summary>
        /// <param name="localFilePath">Локальный файл.</param>
        /// <returns>Список рабочих версий файла для указанного локального файла.</returns>
        IEnumerable<PdmProjectFile> GetFileVersions(FilePath localFilePath);

        /// <summary>
        /// Регистрирует файл в проекте.
        /// </summary>
        /// <param name="projectId">Идентификатор проекта.</param>
        /// <param name="documentId">Идентификатор объекта.</param>
        /// <param name="localPath">Путь до файла.</param>
        /// <returns>Результат метода.</returns>
        PdmFile GetProperties(int projectId, int documentId, FilePath localPath);

        /// <summary>
        /// Регистрирует файл в проекте.
        /// </summary>
        /// <param name="projectId">Идентификатор проекта.</param>
        /// <param name="documentId">Идентификатор объекта.</param>
        /// <param name="localPath">Путь до файла.</param>
        /// <returns>Результат метода.</returns>
        PdmProjectFile GetStatus(int projectId, int documentId, FilePath localPath);

        /// <summary>
        /// Подготавливает файл версионированного объекта к извлечению во временный каталог.
        /// </summary>
        /// <param name="documentId">Идентификатор объекта.</param>
        /// <param name="localPath">Путь файла локальной копии.</param>
        /// <param name="localProperties">Локальные свойства файла.</param>
        /// <param name="options">Параметры извлечения объекта.</param>
        /// <param name="file">Выходной файл.</param>
        /// <param name="versionId">Идентификатор версии объекта.</param>
        /// <returns>Истина — если подготовка версии файла выполнена успешно, иначе — ложь.</returns>
        bool PrepareForExtraction(int documentId, FilePath localPath, FileProperties localProperties, ExtractFileToTempOptions options, out PdmFile file, int? versionId = default);

        /// <summary>
        /// Подготавливает копию файла к извлечению в рабочий каталог.
        /// </summary>
        /// <param name="documentId">Идентификатор объекта.</param>
        /// <param name="localPath">Путь файла локальной копии.</param>
        /// <param name="localProperties">Локальные свойства файла.</param>
        /// <param name="options">Параметры извлечения объекта.</param>
        /// <param name="file">Выходной файл.</param>
        /// <param name="versionId">Идентификатор версии объекта.</param>
        /// <returns>Истина — если подготовка файла выполнена, иначе — ложь.</returns>
        bool PrepareForExtraction(int documentId, FilePath localPath, FileProperties localProperties, ExtractFileToWorkOptions options, out PdmProjectFile file, int? versionId = default);

        /// <summary>
        /// Снимает с редактирования файлы (как будто текущие пользователи их не извлекали)
        /// </summary>
        /// <param name="filesIds">Идентификаторы рабочих версий файла на снятие</param>
        void RemoveUserCheckOutFiles(IEnumerable<int> filesIds);

        /// <summary>
        /// Сохраняет файл объекта с заменой содержимого из потока.
        /// </summary>
        /// <param name="file">Сохраняемый файл объекта.</param>
        /// <param name="content">Поток данных.</param>
        void SaveWeb(IPdmFile file, Stream content);

        /// <summary>
        /// Возвращает файл объекта.
        /// </summary>
        /// <param name="file">Файл объекта.</param>
        /// <returns>Файл объекта.</returns>
        Stream Get(IPdmFile file);

        /// <summary>
        /// Изменяет атрибут "Только для чтения" рабочей версии файла.
        /// </summary>
        /// <param name="file">Рабочая версия файла.</param>
        /// <param name="value">Значение атрибута "Только для чтения".</param>
        /// <returns>Результат метода.</returns>
        PdmProjectFile SetReadOnly(PdmProjectFile file, bool value);

        /// <summary>
        /// Создаёт каталоги для сохранения файлов для указанного пользователя.
        /// </summary>
        /// <param name="userSid">SID пользователя, для которого требуется создать каталоги.</param>
        void SetupPrivateFolders(byte[] userSid);

        /// <summary>
        /// Обновляет данные о файле.
        /// </summary>
        /// <param name="file">Файл.</param>
        /// <returns>Результат метода.</returns>
        PdmProjectFile Update(PdmProjectFile file);

        /// <summary>
        /// The properties argument carries the local file's metadata, so registration does not need
        /// to read the file itself.
        /// </summary>
        PdmProjectFile RegisterWeb(int projectId, int documentId, FilePath localPath, FileProperties properties);
        /// <summary>
        /// Сохраняет файл альтернативного представления объекта.
        /// </summary>
        /// <param name="inputView">Альтернативное представление объекта для сохранения данных.</param>
        /// <param name="content">Поток данных.</param>
        /// <param name="outdatedContent">Файловые объекты для удаления.</param>
        /// <returns>Альтернативное представление с сохранённым содержимым.</returns>
        [ComExportIgnore]
        PdmSecondaryViewFile Save((int DocumentId, string DocumentType, FileProperties Content) inputView, Stream content, out ICollection<(FileArchiveObjectId Id, long Size)> outdatedContent);
    }
}
