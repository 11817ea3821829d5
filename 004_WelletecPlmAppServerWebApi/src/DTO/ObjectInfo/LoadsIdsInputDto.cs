/*
 * Request that carries its ids as one string rather than an array, plus an int mode.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class LoadsIdsInputDto
{
    public string Ids { get; set; }
    public int Mode { get; set; }
}
