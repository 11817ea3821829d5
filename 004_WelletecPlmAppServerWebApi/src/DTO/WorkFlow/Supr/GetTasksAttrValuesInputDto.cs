/*
 * Input holding two int arrays, Ids and AttrIds, with no Column tags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetTasksAttrValuesInputDto
{
    public int[] Ids { get; set; }
    public int[] AttrIds { get; set; }
}
