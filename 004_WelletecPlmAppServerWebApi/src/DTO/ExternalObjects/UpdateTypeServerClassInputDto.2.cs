/*
 * Input keyed by an integer class id. The class name, BoClass, product source, state source and
 * node are all passed as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateTypeServerClassInputDto
{
    public int ClassId { get; set; }
    public string ClassName { get; set; }
    public string BoClass { get; set; }
    public string ProductSource { get; set; }
    public string StateSource { get; set; }
    public string Node { get; set; }
}
