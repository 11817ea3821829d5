/*
 * Receives one mark value per row from the _MARK column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetLetterMarksOutputDto
{
    [Column("_MARK")]
    public int Mark { get; set; }
}
