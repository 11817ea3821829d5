/*
 * Wraps an array of NewObjectInputDto entries so several objects travel in one payload.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewObjectsInputDto
    {
        public NewObjectInputDto[] ObjectsData { get; set; }
    }
}
