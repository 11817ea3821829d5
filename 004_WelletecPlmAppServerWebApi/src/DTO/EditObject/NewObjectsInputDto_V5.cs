/*
 * Batch request carrying NewObjectsModel entries instead of NewObjectInputDto.
 */
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewObjectsInputDto_V5
    {
        public NewObjectsModel[] ObjectModels { get; set; }
    }
}
