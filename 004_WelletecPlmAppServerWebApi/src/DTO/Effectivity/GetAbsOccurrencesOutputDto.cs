/*
 * Row shape for an abs occurrence with its structure id, its version id and a path as text. It
 * matches GetAbsLinksOutputDto plus StructureId.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsOccurrencesOutputDto
{
    [ColumnAttribute("_ABS_OCCURRENCE_ID")]
    public int AbsOccurrenceId { get; set; }

    [ColumnAttribute("_STRUCTURE_ID")]
    public int StructureId { get; set; }

    [ColumnAttribute("_VERSION_ID")]
    public int VersionId { get; set; }

    [ColumnAttribute("_PATH")]
    public string Path { get; set; }
}
