/*
 * Maps one sequence row, through the Column attributes, to its id, name, pattern, current value,
 * increment, bounds and cycled flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence;

public class V3_GetSequencesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// The _PATTERN column is exposed under the name Format.
    /// </summary>
    [Column("_PATTERN")]
    public string Format { get; set; }

    [Column("_CURRENT_VALUE")]
    public long CurrentValue { get; set; }

    [Column("_INCREMENT")]
    public int Increment { get; set; }

    [Column("_MINVAL")]
    public long MinValue { get; set; }

    /// <summary>
    /// Only the upper bound uses ColumnNullable, so a row may carry no maximum and MaxValue stays
    /// null.
    /// </summary>
    [ColumnNullable("_MAXVAL")]
    public long? MaxValue { get; set; }

    /// <summary>
    /// The cycled flag is kept as the raw int from the column, not as a bool.
    /// </summary>
    [Column("_CYCLED")]
    public int IsCycled { get; set; }
}
