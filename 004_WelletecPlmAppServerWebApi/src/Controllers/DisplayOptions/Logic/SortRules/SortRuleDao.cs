using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

/// <summary>
/// Строка рабочего правила сортировки (CVI_GetSortCase / CVI_GetAllSortCase)
/// </summary>
public sealed class SortRuleDao
{
    [Column("_ID")]
    public int Id { get; set; }

    [ColumnNullable("_ID_PROFILE")]
    public int? ProfileId { get; set; }

    [ColumnNullable("_PROFILE")]
    public string? ProfileName { get; set; }

    [ColumnNullable("_ID_TYPE")]
    public int? TypeId { get; set; }

    [ColumnNullable("_TYPE")]
    public string? TypeName { get; set; }

    [ColumnNullable("_ID_LINK")]
    public int? LinkTypeId { get; set; }

    [ColumnNullable("_LINK")]
    public string? LinkTypeName { get; set; }

    // Индекс поддерживаемого типа сортировки (SortTypeIndexes)
    [Column("_USING")]
    public int SortTypeIndex { get; set; }

    // Поддерживаемый тип сортировки как флаг SortTypes: индекс n даёт флаг 1 << n
    public int SortType => 1 << SortTypeIndex;
}
