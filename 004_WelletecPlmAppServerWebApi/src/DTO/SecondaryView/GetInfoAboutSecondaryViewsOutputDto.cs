/*
 * Holds a revision id, a document id and an extension, each property bound to a result column
 * through its Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;

public class GetInfoAboutSecondaryViewsOutputDto
{
    [Column("_REVISION_ID")]
    public int RevisionId { get; set; }
    
    [Column("_DOC_ID")]
    public int DocumentId { get; set; }
    
    [Column("_EXT")]
    public string Extension { get; set; }
}
