/*
 * Serialization formats as flags; Binary is 0, so combining it with another flag leaves only that
 * flag.
 */
using System;

namespace Welletec.Plm.AppServer.DbAccess
{
    /// <summary>
    /// Формат сериализации
    /// </summary>
    [Flags]
    public enum FormatSerializer
    {
        Binary = 0,
        Xml = 1,
        Json = 2
    }
}
