/*
 * Carries a class id and class name, the BO class, the product and state sources, and a node
 * string.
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
