/*
 * Holds one row relating two type ids through a link type id and a direction, each property tied
 * to a named column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MetaDataCustom.Dto;

public class GetTypesLinksOutputDto
{
	[Column("_TYPE_ID_1")]
	public int TypeId1 { get; set; }
	
	[Column("_TYPE_ID_2")]
	public int TypeId2 { get; set; }
	
	[Column("_ID_LINKTYPE")]
	public int IdLinkType { get; set; } 
	
	[Column("_DIRECTION")]
	public int Direction { get; set; } 
}
