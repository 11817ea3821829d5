/*
 * V3 mode 12 row with the same columns as the mode 12 row. Here the lock marker is read into the
 * ObjectLockedVariants enum instead of an int.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class V3_GetInfoAboutVersionMode12OutputDto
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
    public ObjectLockedVariants Locked { get; set; }
}
