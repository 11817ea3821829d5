/*
 * Looks up the lambda expressions that a filter builder splices into queries: a property selector,
 * a value transformer and a validator, keyed by configured type and property name. All three
 * lookups read the FilterConfigurationStore given at construction. Transformers and validators
 * resolve in two tiers: an entry also keyed by filter type wins over the property's universal
 * entry. Null means nothing is configured at either tier.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using System;
using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Providers
{
    /// <summary>
    /// Предоставляет трансформеры, валидаторы и селекторы свойств для типов данных.
    /// </summary>
    public class TransformerAndValidatorProvider : ITransformerAndValidatorProvider
    {
        private readonly FilterConfigurationStore _configurations;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TransformerAndValidatorProvider"/>.
        /// </summary>
        /// <param name="configurations">Хранилище конфигураций фильтров.</param>
        public TransformerAndValidatorProvider(FilterConfigurationStore configurations)
        {
            // A null store is rejected here, so every lookup below can use it without checks.
            _configurations = configurations ?? throw new ArgumentNullException(nameof(configurations));
        }


        /// <summary>
        /// Returns null when the type has no configuration or the property has no selector; name
        /// matching follows the PropertySelectors dictionary's own comparer.
        /// </summary>
        public LambdaExpression? GetSelectorForProperty(Type propertyType, string propertyName)
        {
            if (_configurations.TryGet(propertyType, out var config) &&
                config.PropertySelectors.TryGetValue(propertyName, out var selector))
            {
                return selector;
            }
            return null;
        }

        /// <summary>
        /// Example: if property "Name" has a StringFilter-specific transformer and a universal one,
        /// a StringFilter gets the specific one, while an IntFilter or a null filterType gets the
        /// universal one.
        /// </summary>
        public LambdaExpression? GetTransformerForProperty(Type propertyType, string propertyName, Type? filterType = null)
        {
            // 1. Специфичный трансформер (для конкретного filterType)
            if (filterType != null &&
                _configurations.TryGet(propertyType, out var config) &&
                config.SpecificTransformers.TryGetValue(propertyName, out var specificDict) &&
                specificDict.TryGetValue(filterType, out var specificTransformer))
            {
                return specificTransformer;
            }
            // 2. Универсальный трансформер
            if (_configurations.TryGet(propertyType, out var configUniversal) &&
                 configUniversal.ValueTransformers.TryGetValue(propertyName, out var universalTransformer))
            {
                return universalTransformer;
            }

            // The visitor treats null as "compare the raw property expression".
            return null;
        }

        /// <summary>
        /// Uses the same two-tier order as transformers; a specific validator replaces the
        /// universal one rather than being combined with it.
        /// </summary>
        public LambdaExpression? GetValidatorForProperty(Type propertyType, string propertyName, Type? filterType = null)
        {
            // 1. Специфичный валидатор (для конкретного filterType)
            if (filterType != null &&
                _configurations.TryGet(propertyType, out var config) &&
                config.SpecificValidators.TryGetValue(propertyName, out var specificDict) &&
                specificDict.TryGetValue(filterType, out var specificValidator))
            {
                return specificValidator;
            }

            // 2. Универсальный валидатор
            if (_configurations.TryGet(propertyType, out var configUniversal) &&
                 configUniversal.Validators.TryGetValue(propertyName, out var universalValidator))
            {
                return universalValidator;
            }

            return null;
        }
    }
}
