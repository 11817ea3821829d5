/*
 * Row shape for a type's parent links, with both id and name of the parent, child and link, plus a
 * quantity flag and an inherited marker.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllTypeParentsOutputDto
{
	[Column("_ID")]
	public int Id { get; set; }

	[Column("_ID_PARENT")]
	public int ParentId { get; set; }

	[Column("_PARENT")]
	public string Parent { get; set; }

	[Column("_ID_CHILD")]
	public int ChildId { get; set; }

	[Column("_CHILD")]
	public string Child { get; set; }

	[Column("_ID_LINK")]
	public int LinkId { get; set; }

	[Column("_LINK")]
	public string Link { get; set; }

	[Column("_IS_QUANTITY")]
	public short IsQuantity { get; set; }

	/// <summary>
	/// Inherited is an int, as in GetAllTypeLinksOutputDto and GetAttrLinksOutputDto.
	/// </summary>
	[Column("_INHERITED")]
	public int Inherited { get; set; }
}
