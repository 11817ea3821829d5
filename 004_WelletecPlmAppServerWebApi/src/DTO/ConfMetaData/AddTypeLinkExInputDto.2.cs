/*
 * Extended input for allowing a link type between a parent and a child type. Besides quantity,
 * multiplicity and rights-transfer settings, it carries int actions for creating a version and
 * creating a copy, which AddTypeLinkInputDto lacks.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddTypeLinkExInputDto
{
	public string ParentTypeName { get; set; }
	public string ChildTypeName { get; set; }
	public string LinkTypeName { get; set; }
	public bool IsQuantity { get; set; }
	public int MultiplicityRule { get; set; }
	public bool IsTransferRights { get; set; }
	public int ActionOnCreateVersion { get; set; }
	public int ActionOnCreateCopy { get; set; }
}
