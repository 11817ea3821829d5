/*
 * Input adding an object version, by id, to a check-out, optionally as root.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class AddToCheckOutInputDto
{
    public int IdVersion { get; set; }
    
    public bool IsRoot { get; set; }
}
