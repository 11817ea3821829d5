using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.PdmCheckout.Dto;

/// <summary>
/// One working-copy row. CheckoutId is an int read from the _CHECKOUTNAME column.
/// </summary>
public class CheckoutOutputDto
{
    /// <summary>
    /// Ид рабочей копии
    /// </summary>
	[Column("_CHECKOUTNAME")]
    public int CheckoutId { get; set; }
    /// <summary>
    /// Описание
    /// </summary>
	[Column("_DESCRIPTION")]
    public string Description { get; set; }
    /// <summary>
    /// Дата создания
    /// </summary>
	[Column("_DATEOFCREATE")]
    public DateTime Created { get; set; }
}
