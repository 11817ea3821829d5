/*
 * Immutable tree-attribute entry holding an attribute name and its position Order; equality
 * compares both values. A null name throws, and ConvertToDto copies the pair into a mutable DTO.
 */
using CSharpFunctionalExtensions;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TreeAttributeItem : ValueObject
{
    public string AttributeName { get; }

    public int Order { get; }

    public TreeAttributeItem(string attributeName, int order)
    {
        AttributeName = attributeName ?? throw new ArgumentNullException(nameof(attributeName));
        Order = order;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return AttributeName;
        yield return Order;
    }

    public TreeAttributeItemDto ConvertToDto()
    {
        return new TreeAttributeItemDto
        {
            AttributeName = AttributeName,
            Order = Order
        };
    }
}
