using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;

/// <summary>
/// Вспомогательный класс сущности-прокси.
/// </summary>
internal static class EntityProxyHelper
{
    /// <summary>
    /// Получить название поля сущности по названию ее свойства.
    /// </summary>
    /// <param name="propertyName">Название свойства сущности.</param>
    /// <returns>Название поля.</returns>
    public static string GetFieldNameBy(string propertyName)
    {
        // Naming convention for backing fields: "_" plus the first letter lowercased plus the rest
        // unchanged, e.g. "MetaFiles" gives "_metaFiles".
        return "_" + propertyName.ToLower()[0] + propertyName[1..];
    }
}
