/*
 * Row shape for one effectivity of an abs occurrence, with its type id, name, context id and
 * version id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsOccurrenceEffOutputDto
{
    [ColumnAttribute("_EFF_ID")]
    public int EffId { get; set; }

    [ColumnAttribute("_EFF_TYPE_ID")]
    public int EffTypeId { get; set; }

    [ColumnAttribute("_EFFNAME")]
    public string EffName { get; set; }

    [ColumnAttribute("_CONTEXT_ID")]
    public int ContextId { get; set; }

    [ColumnAttribute("_VERSION_ID")]
    public int VersionID { get; set; }

    /// <summary>
    /// HasAllAttrs is read into an int, not a bool.
    /// </summary>
    [ColumnAttribute("_HAS_ALL_ATTRS")]
    public int HasAllAttrs { get; set; }
}
