/*
 * Input pairing a check-out name with a database name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class CheckOutInDbInputDto
{
    public string CheckOutName { get; set; }
    
    public string DbName { get; set; }
}
