/*
 * Holds one next-state row; Name is an int read from _ID_STATE, Id from _ID_VERSION.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetNextStatesOutputDto
{
    [Column("_ID_VERSION")]
    public int Id { get; set; }

    [Column("_ID_STATE")]
    public int Name { get; set; }
}
