/*
 * One mode 12 row with a name, a full name, a check-out value, a date, comments and a lock marker.
 * The check-out value and the lock marker stay raw ints here.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode12OutputDto
{
    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_FULLNAME")]
    public string? FullName { get; set; }

    [Column("_CHECKOUTNAME")]
    public int CheckOutName { get; set; }

    [Column("_DATE")]
    public DateTime Date { get; set; }

    [Column("_COMMENTS")]
    public string? Comments { get; set; }

    [Column("_LOCKED")]
    public int Locked { get; set; }
}
