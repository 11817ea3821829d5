/*
 * Maps a result row onto an id, a name, a typed object kind and a raw integer state.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class UserReplacementRightOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Description { get; set; }

    /// <summary>
    /// The _TYPE column value is read into the enum.
    /// </summary>
    [Column("_TYPE")]
    public UserReplacementRightObjectTypes Type { get; set; }

    [Column("_STATE")]
    public int State { get; set; }
}
