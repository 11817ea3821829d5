using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// One desktop history entry of the user. Description comes from the _NAME column.
/// </summary>
public class GetCheckOutsOfUserOutputDto
{
    /// <summary>
    /// История рабочего стола (ID)
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Описание
    /// </summary>
    [Column("_NAME")]
    public string Description { get; set; }
}
