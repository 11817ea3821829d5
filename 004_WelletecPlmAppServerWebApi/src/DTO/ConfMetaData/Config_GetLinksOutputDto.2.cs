/*
 * Row shape for configured link types: id, names, alias, description, icon bytes and display
 * order, each paired with a named column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class Config_GetLinksOutputDto
{
	[Column("_ID")]
	public int Id { get; set; }

	[Column("_NAME")]
	public string Name { get; set; }

	/// <summary>
	/// Type is a short here but an int in Config_NewLinkInputDto, so only values within the 16-bit
	/// range fit.
	/// </summary>
	[Column("_TYPE")]
	public short Type { get; set; }

	[Column("_INVERSENAME")]
	public string InverseName { get; set; }

	[Column("_ALIAS")]
	public string Alias { get; set; }

	[Column("_DESCRIPTION")]
	public string Description { get; set; }

	[Column("_ICON")]
	public byte[] Icon { get; set; }

	[Column("_ORDER")]
	public int Order { get; set; }
}
