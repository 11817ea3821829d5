/*
 * Input with a task id and a string array AttrList; unlike the output types, it carries no Column
 * attributes.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetTaskInputDto
{
    public int TaskId { get; set; }
    public string[] AttrList { get; set; }
}
