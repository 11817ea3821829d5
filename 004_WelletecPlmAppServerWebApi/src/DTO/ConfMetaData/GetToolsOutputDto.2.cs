/*
 * A document as an id and a name, read from _ID_DOCUMENT and _DOCUMENT.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetToolsOutputDto
{
    [Column("_ID_DOCUMENT")]
    public int DocumentId { get; set; }

    [Column("_DOCUMENT")]
    public string Document { get; set; }
}
