/*
 * Reads the same columns as GetSequencesOutputDto, but _PATTERN lands in Format and _CYCLED in
 * IsCycled, which match the property names of InsSequenceInputDto and UpdateSequenceInputDto.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence;

public class V3_GetSequencesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_PATTERN")]
    public string Format { get; set; }
    
    [Column("_CURRENT_VALUE")]
    public long CurrentValue { get; set; }
    
    [Column("_INCREMENT")]
    public int Increment { get; set; }
    
    [Column("_MINVAL")]
    public long MinValue { get; set; }
    
    /// <summary>
    /// Nullable, unlike MinValue.
    /// </summary>
    [ColumnNullable("_MAXVAL")]
    public long? MaxValue { get; set; }
    
    [Column("_CYCLED")]
    public int IsCycled { get; set; }
}
