/*
 * Input for saving part of a check-out: the chosen object ids, a keep-locked switch and an integer
 * options value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class PartialSaveChangesInputDto
{
    public string CheckOut { get; set; }
    
    public string DbName { get; set; }
    
    public bool KeepLocked { get; set; }
    
    public int[] ObjectIds { get; set; }
    
    public int Options { get; set; }
}
