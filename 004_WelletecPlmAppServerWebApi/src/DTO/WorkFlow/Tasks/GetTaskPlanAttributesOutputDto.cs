/*
 * Row describing an attribute defined in a task plan: its id, name, type, list text,
 * list-restriction value and applicability, each read from the column named in its Column
 * attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;

public class GetTaskPlanAttributesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_NAME")]
    public string Name { get; set; }
    [Column("_ATTRTYPE")]
    public TaskAttributeTypes AttrType { get; set; }
    [Column("_LIST")]
    public string List { get; set; }
    /// <summary>
    /// OnlyListItems is a plain int rather than a bool, so it keeps whatever number the column
    /// holds.
    /// </summary>
    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }
    [Column("_USEDFOR")]
    public TaskAttributeApplicability UsedFor { get; set; }
}
