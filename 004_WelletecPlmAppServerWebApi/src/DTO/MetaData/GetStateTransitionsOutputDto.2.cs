using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

/// <summary>
/// Holds one state transition row. Type, state and next state each appear twice, once as an integer
/// id and once as a string. An integer TransSignRoles column completes the row.
/// </summary>
public class GetStateTransitionsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    /// <summary>
    /// IdNextState pairs with the string NextState, just as IdState pairs with State and IdType
    /// with Type.
    /// </summary>
    [Column("_ID_NEXTSTATE")]
    public int IdNextState { get; set; }

    [Column("_TYPE")]
    public string? Type { get; set; }

    [Column("_STATE")]
    public string? State { get; set; }

    [Column("_NEXTSTATE")]
    public string? NextState { get; set; }

    [Column("_TRANSSIGNROLES")]
    public int TransSignRoles { get; set; }
}
