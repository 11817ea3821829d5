/*
 * Row shape read from the store, binding the type name and order columns.
 */
using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TypeSortItemDao
{
    [Column("_NAME")]
    public string TypeName { get; set; }

    [Column("_ORDER")]
    public int Order { get; set; }
}
