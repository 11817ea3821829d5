/*
 * Request body for a new task attribute; unlike the output row, OnlyListItems is a bool.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

public class NewTaskAttributeInputDto
{
    public string? Name { get; set; }
    public TaskAttributeTypes AttributeType { get; set; }
    public string? ListItems { get; set; }
    public bool OnlyListItems { get; set; }
}
