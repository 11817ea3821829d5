/*
 * Input with a version id and an IsRoot flag that defaults to false.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class AddToCheckOutInputDto
    {        
        public int IdVersion { get; set; }
        public bool IsRoot { get; set; }       
    }
}
