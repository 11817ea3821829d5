/*
 * Input naming a check-out and a database; both strings start null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class CheckOutInDbInputDto
    {
        public string CheckOutName { get; set; } = null!;
        public string DbName { get; set; } = null!;        
    } 
}
