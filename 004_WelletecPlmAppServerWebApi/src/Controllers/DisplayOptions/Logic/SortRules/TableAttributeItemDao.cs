/*
 * Row shape read from the display-options store, binding the name and order columns and a nullable
 * sort-order column to properties.
 */
using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TableAttributeItemDao
{
    [Column("_NAME")]
    public string AttributeName { get; set; }

    [Column("_ORDER")]
    public int Order { get; set; }

    [ColumnNullable("_SORTORDER")]
    public int? SortOrder { get; set; }
}
