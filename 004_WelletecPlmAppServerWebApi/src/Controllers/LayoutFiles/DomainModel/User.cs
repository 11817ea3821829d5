/*
 * Maps a user row to the id of the profile that scopes their layout files.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;

public class User
{
    [ColumnNullable("_ID")]
    public int? Id { get; private set; }
    [Column("_ID_PROFILE")]
    public int ProfileId { get; set; }
}
