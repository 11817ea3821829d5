/*
 * Maps one checked-out object row to its id, name, version, type id, state id and a deleted flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class GetCheckOutLockedObjectsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// The _PRODUCT column is exposed as Name.
    /// </summary>
    [Column("_PRODUCT")]
    public string Name { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_TYPE_ID")]
    public int TypeId { get; set; }

    [Column("_STATE_ID")]
    public int StateId { get; set; }

    /// <summary>
    /// The _IS_DELETED column is read as a bool named IsDelete.
    /// </summary>
    [Column("_IS_DELETED")]
    public bool IsDelete { get; set; }
}
