using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;

/// <summary>
/// Dao для представления информации о должностях пользователя
/// </summary>
public sealed class PostDaoFromUser
{
    /// <summary>
    /// Идентификатор должности, связанной с пользователем
    /// </summary>
    [Column("_ID_POSITION")]
    public int Id { get; set; }

    /// <summary>
    /// является ли должность основной
    /// </summary>
    [Column("_MAIN")]
    public int IsMain { get; set; }

    /// <summary>
    /// является ли должность заместителем
    /// </summary>
    [Column("_IS_REPL_POSITION")]
    public int IsDeputyPost { get; set; }
}
