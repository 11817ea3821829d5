/*
 * Input holding an access value sent as a string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class SetAccessInputDto
{
    public string Access { get; set; }
}
