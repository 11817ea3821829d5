/*
 * Requests links of several objects; ids arrive as strings, with an Inverse flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsForObjectsInputDto
{
    public string ObjectsIds { get; set; }
    public string LinksTypesIds { get; set; }
    public bool Inverse { get; set; }
}
