/*
 * Holds one sequence row, bound column by column through Column attributes; CurrentValue and
 * MinValue are long, while Increment stays int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence;

public class GetSequencesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_PATTERN")]
    public string Pattern { get; set; }
    
    [Column("_CURRENT_VALUE")]
    public long CurrentValue { get; set; }
    
    [Column("_INCREMENT")]
    public int Increment { get; set; }
    
    [Column("_MINVAL")]
    public long MinValue { get; set; }
    
    /// <summary>
    /// The only ColumnNullable property, typed long?, so MaxValue may be null while MinValue may
    /// not.
    /// </summary>
    [ColumnNullable("_MAXVAL")]
    public long? MaxValue { get; set; }
    
    /// <summary>
    /// Cycled is an int flag, not a bool.
    /// </summary>
    [Column("_CYCLED")]
    public int Cycled { get; set; }
}
