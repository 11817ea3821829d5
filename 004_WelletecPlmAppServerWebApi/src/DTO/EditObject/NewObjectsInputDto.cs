/*
 * Batch request holding one NewObjectInputDto per object to create.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewObjectsInputDto
    {
        public NewObjectInputDto[] ObjectsData { get; set; }
    }
}
