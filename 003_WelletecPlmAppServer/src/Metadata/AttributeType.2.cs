using System;

namespace Welletec.Plm.AppServer.Metadata
{
    /// <summary>
    /// Типы значений атрибутов
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// Строка символов
        /// </summary>
        String = 0,

        /// <summary>
        /// Целое число
        /// </summary>
        Integer = 1,

        /// <summary>
        /// Рациональное число
        /// </summary>
        Double = 2,

        /// <summary>
        /// Дата и время
        /// </summary>
        DateTime = 3,

        /// <summary>
        /// Текст до 2г символов (UNICODE)
        /// </summary>
        Text = 5,

        /// <summary>
        /// Двоичные данные с известным расширением
        /// </summary>
        Image = 6,

        /// <summary>
        /// Объект в модели
        /// </summary>
        VersionId = 7,

        /// <summary>
        /// Двоичные
        /// </summary>
        Binary = 8,

        /// <summary>
        /// Логическое значение
        /// </summary>
        Boolean = 9,
    }
}
