/*
 * Row of task attribute metadata, each property filled from the result column named in its Column
 * attribute; OnlyListItems arrives as an int here.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

public class GetTaskAttributesOutputDto
{
    [Column("_ID")]
    public int AttributeId { get; set; }
    
    [Column("_NAME")]
    public string? AttributeName { get; set; }
    
    [Column("_ATTRTYPE")]
    public TaskAttributeTypes AttributeType { get; set; }
    
    [Column("_LIST")]
    public string? TxtList { get; set; }

    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }

}
