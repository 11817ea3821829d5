using System;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest
{
    /// <summary>
    /// Режим проверки архива
    /// </summary>
    [Flags]
    public enum CheckMode
    {
        /// <summary>
        /// Режим по умолчанию.
        /// Архив проверяется на корректность механизмами виконя по хеш-суммам.
        /// Архив проверяется на наличие файлов без записей в БД, что может свидететельствовать о сбое асинхронных задач в момент сборки и проверки.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Архив проверяется на соответствие метаданных, сохраненных в файлах, записям в БД
        /// </summary>
        CheckMetadata = 1 << 0,
    }
}
