using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// One version row that falls under an effectivity.
/// </summary>
public class GetEffVersionsOutputDto
{
    /// <summary>
    /// Идентификатор версии
    /// </summary>
    [ColumnAttribute("_VERSION_ID")]
    public int VersionId { get; set; }

    /// <summary>
    /// Идентификатор типа
    /// </summary>
    [ColumnAttribute("_TYPE_ID")]
    public int TypeId { get; set; }

    /// <summary>
    /// Идентификатор жизненного цикла
    /// </summary>
    [ColumnAttribute("_STATE_ID")]
    public int StateId { get; set; }

    /// <summary>
    /// Обозначение из версии
    /// </summary>
    [ColumnAttribute("_PRODUCT")]
    public string Product { get; set; }

    /// <summary>
    /// Номер версии
    /// </summary>
    [ColumnAttribute("_VERSION")]
    public string Version { get; set; }

    /// <summary>
    /// Недоступен,доступ по чтению, доступ по записи
    /// </summary>
    [ColumnAttribute("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }
}
