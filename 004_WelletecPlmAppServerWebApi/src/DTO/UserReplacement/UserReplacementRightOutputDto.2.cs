/*
 * Maps one object row that a replacement right covers to its id, name and object type.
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
    /// The _TYPE column is read as a UserReplacementRightObjectTypes value.
    /// </summary>
    [Column("_TYPE")]
    public UserReplacementRightObjectTypes Type { get; set; }
}
