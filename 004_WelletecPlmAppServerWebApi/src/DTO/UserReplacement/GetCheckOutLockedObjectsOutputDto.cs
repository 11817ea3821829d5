using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// One locked object. Name holds the designation from _PRODUCT.
/// </summary>
public class GetCheckOutLockedObjectsOutputDto
{
    /// <summary>
    /// ID объекта
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Обозначение объекта
    /// </summary>
    [Column("_PRODUCT")]
    public string? Name { get; set; }

    /// <summary>
    /// Версия объекта
    /// </summary>
    [Column("_VERSION")]
    public string? Version { get; set; }

    /// <summary>
    /// ID типа объекта
    /// </summary>
    [Column("_TYPE_ID")]
    public int TypeId { get; set; }

    /// <summary>
    /// ID состояния объекта
    /// </summary>
    [Column("_STATE_ID")]
    public int StateId { get; set; }

    /// <summary>
    /// Deleted flag from _IS_DELETED, bound as a bool rather than an int.
    /// </summary>
    [Column("_IS_DELETED")]
    public bool IsDelete { get; set; }
}
