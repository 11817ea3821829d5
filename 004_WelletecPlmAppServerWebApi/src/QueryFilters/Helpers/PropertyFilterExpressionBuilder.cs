/*
 * Decides how a filter is applied to a resolved property expression and builds that part of the
 * predicate. A collection-typed property gets either an emptiness check, for an EmptyFilter, or a
 * per-element predicate wrapped in Enumerable.Any or All. Any other property goes back to the
 * caller's visitFunc with a copy of the context whose CurrentExpression is the property. visitFunc
 * is how element predicates recurse into the main filter building. BuildContext is copied with
 * "with", so the caller's context is left unchanged.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Contexts;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using System.Linq.Expressions;
using System.Reflection;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers;

public class PropertyFilterExpressionBuilder
{
    private readonly TypeHelper typeHelper;
    private readonly ExpressionHelper _expressionHelper;

    public PropertyFilterExpressionBuilder(
        TypeHelper typeAndExpressionHelper,
        ExpressionHelper expressionHelper)
    {
        typeHelper = typeAndExpressionHelper
                     ?? throw new ArgumentNullException(nameof(typeAndExpressionHelper));

        _expressionHelper = expressionHelper
                            ?? throw new ArgumentNullException(nameof(expressionHelper));
    }

    public Expression ProcessPropertyExpression(
        Expression resolvedPropertyExpression,
        QueryFilter filter,
        BuildContext context,
        Func<QueryFilter, BuildContext, Expression> visitFunc)
    {
        // Collection properties are handled here instead of in visitFunc, which would otherwise
        // see the collection itself rather than one element.
        if (typeHelper.IsCollectionType(resolvedPropertyExpression.Type))
        {
            if (filter is EmptyFilter)
            {
                return BuildEmptyExpression(resolvedPropertyExpression);
            }

            return BuildCollectionExpression(resolvedPropertyExpression, filter, context, visitFunc);
        }

        var newContext = context with { CurrentExpression = resolvedPropertyExpression };
        return visitFunc(filter, newContext);
    }

    public Expression BuildCollectionExpression(
    Expression collectionExpression,
    QueryFilter elementFilter,
    BuildContext context,
    Func<QueryFilter, BuildContext, Expression> visitFunc)
    {
        var collectionType = collectionExpression.Type;
        var elementType = typeHelper.GetElementType(collectionType);

        // Проверка на null
        var nullOrEmptyCheck = Expression.NotEqual(collectionExpression, Expression.Constant(null, collectionExpression.Type));

        // Создаём параметр для элемента коллекции
        var itemParameter = Expression.Parameter(elementType, "item");

        // Строим выражения для элементов коллекции
        var newContext = context with { CurrentExpression = itemParameter };

        // A CollectionFilter is unwrapped to its inner filter. Any other filter is applied to each
        // element and, as chosen below, matches when at least one element satisfies it.
        var elementPredicate = elementFilter is CollectionFilter collectionFilter
            ? visitFunc(collectionFilter.Filter, newContext) // Если это фильтр коллекции — извлекаем внутренний фильтр
            : visitFunc(elementFilter, newContext);          // Иначе обрабатываем сам фильтр

        // Лямбда-выражение: x => {выражение}
        var lambda = Expression.Lambda(elementPredicate, itemParameter);

        // Выбираем метод: Enumerable.All или Enumerable.Any
        var methodToCall = elementFilter is CollectionFilter collectionFilterType
            ? collectionFilterType.Operator == OperatorsEnums.CollectionFilterOperators.All
                ? GetAllMethodInfo(elementType)
                : GetAnyMethodInfo(elementType)
            : GetAnyMethodInfo(elementType);

        // Строим вызов метода
        var collectionPredicate = Expression.Call(methodToCall, collectionExpression, lambda);

        // Логическая конструкция: collection != null && elementCheck
        return Expression.AndAlso(nullOrEmptyCheck, collectionPredicate);
    }


    /// <summary>
    /// The two-parameter overloads of Any and All take a source and a predicate, which is the shape
    /// the lambda fills. The one-parameter Any is excluded by the parameter count.
    /// </summary>
    private MethodInfo GetAnyMethodInfo(Type type)
    {
        return typeof(Enumerable)
            .GetMethods(BindingFlags.Static | BindingFlags.Public)
            .First(m => m.Name == nameof(Enumerable.Any) && m.GetParameters().Length == 2)
            .MakeGenericMethod(type);
    }

    private MethodInfo GetAllMethodInfo(Type type)
    {
        return typeof(Enumerable)
            .GetMethods(BindingFlags.Static | BindingFlags.Public)
            .First(m => m.Name == nameof(Enumerable.All) && m.GetParameters().Length == 2)
            .MakeGenericMethod(type);
    }

    /// <summary>
    /// Builds the meaning of "empty" for each kind of type. For a string it is IsNullOrWhiteSpace,
    /// so "  " counts as empty. For a collection it is null or has no elements. For a non-nullable
    /// value type it is never empty. For anything else it is equality with null.
    /// </summary>
    public Expression BuildEmptyExpression(Expression parameter)
    {
        var type = parameter.Type;

        if (type == typeof(string))
        {
            // Для строк: String.IsNullOrWhiteSpace(parameter)
            return Expression.Call(
                typeof(string).GetMethod(nameof(string.IsNullOrWhiteSpace), new[] { typeof(string) })!,
                parameter);
        }
        else if (typeHelper.IsCollectionType(type))
        {
            // OrElse short-circuits on null, so Any is never called on a null collection.
            var nullCheck = Expression.Equal(parameter, Expression.Constant(null, type));
            var collectionCheck = _expressionHelper.BuildCollectionEmptyCheck(parameter);
            return Expression.OrElse(nullCheck, collectionCheck); 
        }
        else if (type.IsValueType && Nullable.GetUnderlyingType(type) is null)
        {
            // A non-nullable value type can never be null or empty, so an EmptyFilter on it
            // matches nothing.
            return Expression.Constant(false);
        }
        else
        {
            // Для всех остальных типов: parameter == null
            return Expression.Equal(parameter, Expression.Constant(null, type));
        }
    }
}
