/*
 * Immutable type-sort entry holding a type name and its Order; equality compares both values. A
 * null name throws, and ConvertToDto copies the pair into a mutable DTO.
 */
using CSharpFunctionalExtensions;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class TypeSortItem : ValueObject
{
    public string TypeName { get; }

    public int Order { get; }

    public TypeSortItem(string typeName, int order)
    {
        TypeName = typeName ?? throw new ArgumentNullException(paramName: nameof(typeName));
        Order = order;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return TypeName;
        yield return Order;
    }

    public TypeSortItemDto ConvertToDto()
    {
        return new TypeSortItemDto
        {
            TypeName = TypeName,
            Order = Order
        };
    }
}
