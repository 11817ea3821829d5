/*
 * Immutable table-attribute entry holding an attribute name, its position Order and an optional
 * SortOrder. Two items are equal only when all three values match, so a change to SortOrder alone
 * gives a different item. A null name throws, and ConvertToDto copies the values into a mutable
 * DTO.
 */
using CSharpFunctionalExtensions;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TableAttributeItem : ValueObject
{
    public string AttributeName { get; }

    public int Order { get; }

    public int? SortOrder { get; }

    public TableAttributeItem(string attributeName, int order, int? sortOrder)
    {
        AttributeName = attributeName ?? throw new ArgumentNullException(nameof(attributeName));
        Order = order;
        SortOrder = sortOrder;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return AttributeName;
        yield return Order;
        yield return SortOrder;
    }

    public TableAttributeItemDto ConvertToDto()
    {
        return new TableAttributeItemDto
        {
            AttributeName = AttributeName,
            Order = Order,
            SortOrder = SortOrder
        };
    }
}
