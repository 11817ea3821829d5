/*
 * Row shape read from the store, binding the name and order columns to properties.
 */
using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TreeAttributeItemDao
{
    [Column("_NAME")]
    public string AttributeName { get; set; }

    [Column("_ORDER")]
    public int Order { get; set; }
}
