/*
 * Input giving a check-out name and a comment, both null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class RenameCheckoutInputDto
    {
        public string CheckOutName { get; set; } = null!;        
        public string Comment { get; set; } = null!;
    }
}
