/*
 * Input with the new name for a check-out.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class RenameCheckoutInputDto
{
    public string NewName { get; set; }
}
