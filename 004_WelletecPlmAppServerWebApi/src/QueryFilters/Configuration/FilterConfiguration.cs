/*
 * Holds the lambdas used to build filters for one entity type: property selectors, validators and
 * value transformers keyed by property name, per-Type variants of validators and transformers, and
 * a UseConfiguredOnly flag. The main constructor copies every input into new dictionaries with
 * case-insensitive name keys, and turns null inputs into empty ones. The second constructor takes
 * the same data under other parameter names and forwards it.
 */
using System.Linq.Expressions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;

#pragma warning disable S2302

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;

public class FilterConfiguration : IFilterConfiguration
{
    /// <summary>
    /// Each outer dictionary is a fresh copy, so later changes to the caller's dictionaries do not
    /// reach the configuration; the lambda instances themselves are shared.
    /// </summary>
    public FilterConfiguration(IReadOnlyDictionary<string, LambdaExpression>? propertySelectors = null, IReadOnlyDictionary<string, LambdaExpression>? validators = null, IReadOnlyDictionary<string, LambdaExpression>? valueTransformers = null, IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>? specificValidators = null, IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>? specificTransformers = null, bool useConfiguredOnly = false)
    {
        // Keys are matched with OrdinalIgnoreCase, so "OrderDate" is found by "orderdate". An
        // input holding both "Id" and "ID" makes ToDictionary throw ArgumentException, because the
        // two keys collide.
        PropertySelectors = propertySelectors?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value,
            StringComparer.OrdinalIgnoreCase) ?? new Dictionary<string, LambdaExpression>(StringComparer.OrdinalIgnoreCase);

        Validators = validators?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value, StringComparer.OrdinalIgnoreCase) ??
                     new Dictionary<string, LambdaExpression>(StringComparer.OrdinalIgnoreCase);

        ValueTransformers = valueTransformers?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value,
            StringComparer.OrdinalIgnoreCase) ?? new Dictionary<string, LambdaExpression>(StringComparer.OrdinalIgnoreCase);

        // Inner per-type dictionaries are also copied, keyed by Type with default equality. Only
        // the outer property-name key ignores case.
        SpecificValidators =
            specificValidators?.ToDictionary(kvp => kvp.Key,
                kvp => (IReadOnlyDictionary<Type, LambdaExpression>)kvp.Value.ToDictionary(innerKvp => innerKvp.Key, innerKvp => innerKvp.Value),
                StringComparer.OrdinalIgnoreCase) ?? new Dictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>(StringComparer.OrdinalIgnoreCase);

        SpecificTransformers =
            specificTransformers?.ToDictionary(kvp => kvp.Key,
                kvp => (IReadOnlyDictionary<Type, LambdaExpression>)kvp.Value.ToDictionary(innerKvp => innerKvp.Key, innerKvp => innerKvp.Value),
                StringComparer.OrdinalIgnoreCase) ?? new Dictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>(StringComparer.OrdinalIgnoreCase);

        // Stored as given. The second constructor does not pass it, so it is false there.
        UseConfiguredOnly = useConfiguredOnly;
    }

    /// <summary>
    /// The same configuration under the names the workflow filters use: projections are the
    /// property selectors, per-type predicator attachments the specific validators and per-type
    /// value parsers the specific transformers. Every filter of a query is validated and empty
    /// values are accepted by the engine itself, so the two flags ask for what it already does.
    /// </summary>
    public FilterConfiguration(Dictionary<string, LambdaExpression>? selectProjectionMapping,
        IReadOnlyDictionary<string, LambdaExpression>? predicatorAttachments = null,
        IReadOnlyDictionary<string, LambdaExpression>? filterTypeAttachments = null,
        IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>? valuesParserMapping = null,
        IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>? filterTypePredicatorAttachmentMapping = null,
        bool allowMultipleFilterValidation = true, bool allowEmptyValues = true)
        : this(propertySelectors: selectProjectionMapping, validators: predicatorAttachments, valueTransformers: filterTypeAttachments,
            specificValidators: filterTypePredicatorAttachmentMapping, specificTransformers: valuesParserMapping)
    {
    }

    /// <summary>
    /// All five dictionaries are set only in the constructor and are never null; an unconfigured
    /// name simply finds no entry.
    /// </summary>
    public IReadOnlyDictionary<string, LambdaExpression> PropertySelectors { get; }
    public IReadOnlyDictionary<string, LambdaExpression> Validators { get; }
    public IReadOnlyDictionary<string, LambdaExpression> ValueTransformers { get; }
    public IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>> SpecificValidators { get; }
    public IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>> SpecificTransformers { get; }
    public bool UseConfiguredOnly { get; }
}
