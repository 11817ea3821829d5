/*
 * Configuration contract for query filters. It gives, by property name, selector lambdas,
 * validators and value transformers, plus validators and transformers further keyed by a Type;
 * UseConfiguredOnly limits filtering to the configured properties, with no building from property
 * metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions
{
    public interface IFilterConfiguration
    {
        IReadOnlyDictionary<string, LambdaExpression> PropertySelectors { get; }

        IReadOnlyDictionary<string, LambdaExpression> Validators { get; }

        IReadOnlyDictionary<string, LambdaExpression> ValueTransformers { get; }

        IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>> SpecificValidators { get; }

        IReadOnlyDictionary<string, IReadOnlyDictionary<Type, LambdaExpression>> SpecificTransformers { get; }

        /// <summary>
        /// Use only configured filter property, prevents dynamic building by property metadata
        /// </summary>
        bool UseConfiguredOnly { get; }
    }
}
