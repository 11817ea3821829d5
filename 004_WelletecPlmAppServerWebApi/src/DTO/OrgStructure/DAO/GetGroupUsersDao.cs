using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;

/// <summary>
/// Dao для представления информации о пользователях, входящих в какую-либо роль
/// </summary>
public sealed class GetGroupUsersDao
{
    /// <summary>
    /// Идентификатор записи-пользователя
    /// </summary>
    [Column("_ID_ACTOR")]
    public int Id { get; set; }

    /// <summary>
    /// Логин пользователя
    /// </summary>
    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Полное имя пользователя
    /// </summary>
    [ColumnNullable("_DESCRIPTION")]
    public string? Description { get; set; }
    
    /// <summary>
    /// Тип записи пользователя (пользователь или роль. то есть группа)
    /// </summary>
    [Column("_TYPE")]
    public int Type { get; set; }
}
