/*
 * Request carrying TaskIds, which is marked Required, and AttributeIds, which is not.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;

public class GetWFTasksAttrValuesInputDto
{
    [Required]
    public int[] TaskIds { get; set; }
    public int[] AttributeIds { get; set; }
}
