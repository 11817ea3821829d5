using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

/// <summary>
/// Row shape of a stored profile file. The property names differ from the column names, so the
/// attributes define the mapping.
/// </summary>
public sealed class UserProfileMetaFileDao
{
    [Column("_ID")]
    public int Id { get; set; }

    // Ключ файла конфигурации
    [Column("_KEY")]
    public string? Key { get; set; }

    // Название файла
    [Column("_TARGET_FILE_NAME")]
    public string? FilePath { get; set; }

    // Оригинальное название файла
    [Column("_SOURCE_FILE_NAME")]
    public string? Name { get; set; }

    /// <summary>
    /// Размер файла в байтах.
    /// </summary>
    [Column("_SIZE")]
    public long FileSize { get; set; }

    /// <summary>
    /// Признак системного файла.
    /// </summary>
    [Column("_IS_SYSTEM")]
    public bool IsSystem { get; set; }

    /// <summary>
    /// Inactive files are excluded from the profile's active layout file lists.
    /// </summary>
    [Column("_IS_ACTIVE")]
    public bool IsActive { get; set; }

    /// <summary>
    /// Дата и время последнего изменения.
    /// </summary>
    [ColumnNullable("_LAST_CHANGE_DATE")]
    public DateTime? LastChangedDateTime { get; set; }

    /// <summary>
    /// Идентификатор пользователя, внесшего последнее изменение.
    /// </summary>
    [ColumnNullable("_LAST_CHANGE_USER_ID")]
    public int? LastChangedUserId { get; set; }

    /// <summary>
    /// Логин пользователя, внесшего последнее изменение.
    /// </summary>
    [Column("_LAST_CHANGE_USER_NAME")]
    public string? LastChangedUserLogin { get; set; }

    /// <summary>
    /// ФИО пользователя, внесшего последнее изменение.
    /// </summary>
    [Column("_LAST_CHANGE_USER_FULLNAME")]
    public string? LastChangedUserFullName { get; set; }
}
