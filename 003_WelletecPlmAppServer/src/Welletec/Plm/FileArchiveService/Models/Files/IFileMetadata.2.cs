using System;

namespace Welletec.Plm.FileArchiveService.Models.Files
{
    /// <summary>
    /// Интерфейс для метаданных файла
    /// </summary>
    public interface IFileMetadata
    {
        /// <summary>
        /// Kind of object the file metadata belongs to.
        /// </summary>
        ObjectType Type { get; }
    }
}
