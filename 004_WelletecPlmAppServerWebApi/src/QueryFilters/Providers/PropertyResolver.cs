using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Providers;

/// <summary>
/// Resolves a property path ("Route.Name") step by step: each name matches a public property by
/// its name (any case) or by its JsonPropertyName. An unknown name is refused, and so is any name
/// of a type whose configuration says UseConfiguredOnly.
/// </summary>
public class PropertyResolver : IPropertyResolver<Expression>
{
    private readonly FilterConfigurationStore _configurations;

    public PropertyResolver(FilterConfigurationStore configurations)
    {
        _configurations = configurations ?? throw new ArgumentNullException(nameof(configurations));
    }

    public Expression ResolvePropertyExpression(Expression parameter, string propertyPath)
    {
        if (string.IsNullOrWhiteSpace(propertyPath))
            throw new ArgumentException("Не указано имя свойства для фильтра");

        var expression = parameter;
        foreach (var name in propertyPath.Split('.'))
        {
            if (_configurations.TryGet(expression.Type, out var configuration) && configuration!.UseConfiguredOnly)
                throw new ArgumentException($"Свойство {name} не поддерживается фильтром");

            var property = expression.Type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(p.GetCustomAttribute<JsonPropertyNameAttribute>()?.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException($"Свойство {name} не найдено в типе {expression.Type.Name}");
            expression = Expression.Property(expression, property);
        }
        return expression;
    }
}
