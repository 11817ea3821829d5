/*
 * Row shape for a type's link rules: parent, child and link names with their aliases, flag and
 * rule codes, and how version and copy creation treat the link. The flags come in as short, while
 * Inherited and LinksMetaType are int.
 */
using Welletec.Plm.Common.Mapping;


namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllTypeLinksOutputDto
{
	[Column("_ID")]
	public int Id { get; set; }

	[Column("_PARENT")]
	public string Parent { get; set; }

	[Column("_CHILD")]
	public string Child { get; set; }

	[Column("_CHILD_ALIAS")]
	public string ChildAlias { get; set; }

	[Column("_LINK")]
	public string Link { get; set; }

	[Column("_LINK_ALIAS")]
	public string LinkAlias { get; set; }

	[Column("_IS_QUANTITY")]
	public short IsQuantity { get; set; }

	/// <summary>
	/// Inherited is an int, while the flag-like columns around it are short.
	/// </summary>
	[Column("_INHERITED")]
	public int Inherited { get; set; }

	[Column("_RULE")]
	public short Rule { get; set; }

	[Column("_IS_TRANS_RIGHT")]
	public short IsTransRight { get; set; }

	[Column("_LINKS_META_TYPE")]
	public int LinksMetaType { get; set; }

	/// <summary>
	/// OnCreateVersion and OnCreateCopy are short here, but AddTypeLinkExInputDto sends them as the
	/// int fields ActionOnCreateVersion and ActionOnCreateCopy.
	/// </summary>
	[Column("_ON_CREATE_VERSION")]
	public short OnCreateVersion { get; set; }

	[Column("_ON_CREATE_COPY")]
	public short OnCreateCopy { get; set; }
}
