using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;

/// <summary>
/// Dao для представления заместителей должности из БД
/// </summary>
public sealed class DeputyPostDao
{
    /// <summary>
    /// Идентификатор должности
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Наименоание должности заместителя
    /// </summary>
    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Полный путь к должности заместителя
    /// </summary>
    [ColumnNullable("_PATH")]
    public string? Path { get; set; }

    /// <summary>
    /// является ли должность заместителя руководящей
    /// </summary>
    [Column("_LEADER")]
    public int IsManager { get; set; }
}
