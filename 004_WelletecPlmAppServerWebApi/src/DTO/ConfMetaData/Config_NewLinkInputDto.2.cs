/*
 * Input for creating a link type; Order is optional and may be left null.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class Config_NewLinkInputDto
{
	public string Name { get; set; }
	public int Type { get; set; }
	public string InverseName { get; set; }
	public byte[] Icon { get; set; }
	public int? Order { get; set; }
}
