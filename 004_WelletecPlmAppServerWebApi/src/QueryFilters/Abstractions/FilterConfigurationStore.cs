/*
 * Registry holding one filter configuration for each type, looked up by the exact Type key.
 */
namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;

public sealed class FilterConfigurationStore
{
    private readonly Dictionary<Type, IFilterConfiguration> _configurations = new();

    public void Add(Type type, IFilterConfiguration configuration)
    {
        // A type already registered makes Dictionary.Add throw ArgumentException; a null type
        // throws ArgumentNullException.
        _configurations.Add(type, configuration);
    }

    public bool TryGet(Type type, out IFilterConfiguration? configuration)
    {
        // On a miss this returns false and configuration is null.
        return _configurations.TryGetValue(type, out configuration);
    }

    public bool Contains(Type type)
    {
        return _configurations.ContainsKey(type);
    }
}
