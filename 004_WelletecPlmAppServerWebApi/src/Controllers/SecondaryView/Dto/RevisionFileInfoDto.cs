/*
 * Binds a row's revision id, document id and file extension columns to properties through Column
 * attributes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;

public class RevisionFileInfoDto
{
	[Column("_REVISION_ID")]
    public int RevisionId { get; set; }

	[Column("_DOC_ID")]
	public int DocumentId { get; set; }

	[Column("_EXT")]
	public string Extension { get; set; }
}
