using System;

namespace Welletec.Plm.AppServer.DbAccess
{
    /// <summary>
    /// Допустимые форматы сериализации
    /// </summary>
    [Flags]
    public enum FormatSerializer
    {
        /// <summary>
        /// Бинарная сериализация
        /// </summary>
        Binary = 0,

        /// <summary>
        /// XML сериализация
        /// </summary>
        Xml = 1,

        /// <summary>
        /// JSON сериализация
        /// </summary>
        Json = 2
    }
}
