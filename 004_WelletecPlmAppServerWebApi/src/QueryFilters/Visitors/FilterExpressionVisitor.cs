/*
 * Turns a QueryFilter tree into a LINQ expression body by recursive dispatch on each node's
 * runtime type. And, Or and Not nodes combine child results; a PropertyFilter steps the current
 * expression one property deeper, and value filters compare that expression with the filter's
 * value. BuildContext carries state down the recursion: the current expression, the property last
 * stepped into, and the configured type whose selectors, transformers and validators apply. Value
 * filters first swap in a configured transformer, then build the comparison, then put a configured
 * validator in front of it. ReplaceExpressionVisitor inlines configured lambdas by substituting
 * their parameter with the current expression.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Contexts;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.Visitors
{
    public class FilterExpressionVisitor : IFilterExpressionVisitor<Expression, BuildContext>
    {
        /// <summary>
        /// Handles stepping into a property, empty checks and collection filters; it calls back
        /// into this visitor for nested filters.
        /// </summary>
        private readonly PropertyFilterExpressionBuilder _propertyFilterHandler;
        /// <summary>
        /// Builds the per-type value comparisons used by the leaf Visit overloads.
        /// </summary>
        private readonly FilterWithValueExpressionBuilder _filterWithValueExpressionBuilder;
        private readonly IPropertyResolver<Expression> _propertyResolver;
        private readonly ITransformerAndValidatorProvider _transformerAndValidatorProvider;
        private readonly TypeHelper _typeHelper;
        /// <summary>
        /// Decides whether a property's element type starts a new configuration scope.
        /// </summary>
        private readonly FilterConfigurationStore _filterConfigurationStore;

        public FilterExpressionVisitor(
            PropertyFilterExpressionBuilder propertyFilterHandler,
            FilterWithValueExpressionBuilder filterWithValueExpressionBuilder,
            IPropertyResolver<Expression> propertyResolver,
            ITransformerAndValidatorProvider transformerAndValidatorProvider,
            TypeHelper typeHelper,
            FilterConfigurationStore filterConfigurationStore)
        {
            _propertyFilterHandler = propertyFilterHandler ?? throw new ArgumentNullException(nameof(propertyFilterHandler));
            _filterWithValueExpressionBuilder = filterWithValueExpressionBuilder ?? throw new ArgumentNullException(nameof(filterWithValueExpressionBuilder));
            _propertyResolver = propertyResolver ?? throw new ArgumentNullException(nameof(propertyResolver));
            _transformerAndValidatorProvider = transformerAndValidatorProvider ?? throw new ArgumentNullException(nameof(transformerAndValidatorProvider));
            _typeHelper = typeHelper ?? throw new ArgumentNullException(nameof(typeHelper));
            _filterConfigurationStore = filterConfigurationStore ?? throw new ArgumentNullException(nameof(filterConfigurationStore));
        }

        /// <summary>
        /// Each arm calls the overload for the matched static type, so recursion reaches the
        /// specific method rather than this one again; an unlisted QueryFilter subtype throws
        /// NotSupportedException.
        /// </summary>
        public Expression Visit(QueryFilter filter, BuildContext context)
        {
            return filter switch
            {
                AndExpression queryAndExpression => Visit(queryAndExpression, context),
                OrExpression queryOrExpression => Visit(queryOrExpression, context),
                NotExpression notExpression => Visit(notExpression, context),
                PropertyFilter propertyFilter => Visit(propertyFilter, context),
                IntFilter intFilter => Visit(intFilter, context),
                StringFilter stringFilter => Visit(stringFilter, context),
                EnumFilter enumFilter => Visit(enumFilter, context),
                DateTimeFilter dateTimeFilter => Visit(dateTimeFilter, context),
                DateOnlyFilter dateOnlyFilter => Visit(dateOnlyFilter, context),
                BoolFilter boolFilter => Visit(boolFilter, context),
                DoubleFilter doubleFilter => Visit(doubleFilter, context),
                EmptyFilter emptyFilter => Visit(emptyFilter, context),
                CollectionFilter collectionFilter => Visit(collectionFilter, context),
                _ => throw new NotSupportedException($"Фильтр с типом {filter.GetType().Name} не поддерживается")
            };
        }

        #region Logical Expressions

        public Expression Visit(AndExpression filter, BuildContext context)
        {
            // An empty And gives constant true, so it matches everything; Aggregate without a seed
            // would throw on an empty list.
            if (!filter.Filters.Any())
            {
                return Expression.Constant(true);
            }

            // Children fold from the left, so filters a, b, c become (a && b) && c.
            return filter.Filters
                .Select(f => Visit(f, context))
                .Aggregate(Expression.AndAlso);
        }

        public Expression Visit(OrExpression filter, BuildContext context)
        {
            // An empty Or gives constant false, so it matches nothing.
            if (!filter.Filters.Any())
            {
                return Expression.Constant(false);
            }

            return filter.Filters
                .Select(f => Visit(f, context))
                .Aggregate(Expression.OrElse);
        }

        public Expression Visit(NotExpression filter, BuildContext context)
        {
            return Expression.Not(Visit(filter.Filter, context));
        }

        public Expression Visit(PropertyFilter filter, BuildContext context)
        {
            Expression propertyBodyExpression;
            // A selector configured for this property on the current configured type wins over
            // plain member access; its single parameter is replaced by the current expression,
            // which inlines the selector body at this point of the tree.
            if (context.TypeFromConfiguration != null && _transformerAndValidatorProvider.GetSelectorForProperty(context.TypeFromConfiguration, filter.Name) is { } selectorLambda)
            {
                propertyBodyExpression = new ReplaceExpressionVisitor(selectorLambda.Parameters[0], context.CurrentExpression).Visit(selectorLambda.Body);
            }
            else
            {
                // Without a selector, the name is resolved against the current expression by the
                // property resolver.
                propertyBodyExpression = _propertyResolver.ResolvePropertyExpression(context.CurrentExpression, filter.Name);
            }

            // For a collection, the element type decides the configuration scope, because nested
            // filters apply to elements rather than to the collection.
            var isCollection = _typeHelper.IsCollectionType(propertyBodyExpression.Type);
            var elementType = isCollection ? _typeHelper.GetElementType(propertyBodyExpression.Type) : propertyBodyExpression.Type;

            // Example: for Order.Lines of type List<Line>, if Line is configured the nested filter
            // uses Line's configuration; otherwise the outer configured type stays in scope.
            var newTypeFromConfiguration = _filterConfigurationStore.Contains(elementType) ? elementType : context.TypeFromConfiguration;

            // The with expression builds a new context, so sibling filters visited with the
            // caller's context keep its expression, name and type.
            context = context with { CurrentExpression = propertyBodyExpression, PropertyName = filter.Name, TypeFromConfiguration = newTypeFromConfiguration };
            // The callback lets the handler visit the nested filter with the context it builds,
            // for example per collection element.
            return _propertyFilterHandler.ProcessPropertyExpression(propertyBodyExpression, filter.Filter, context, (f, c) => Visit(f, c));
        }

        #endregion

        #region Specific Filter Expressions

        public Expression Visit(IntFilter filter, BuildContext context)
        {
            // The transformer runs first, so the filter's value is compared with the transformed
            // value rather than the raw property.
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(IntFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildIntExpression(targetExpression, filter);

            // The validator is keyed by IntFilter, so a property can have different validators per
            // filter type.
            return ApplyValidatorIfExists(comparison, typeof(IntFilter), context);
        }

        public Expression Visit(StringFilter filter, BuildContext context)
        {
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(StringFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildStringExpression(targetExpression, filter);
            return ApplyValidatorIfExists(comparison, typeof(StringFilter), context);
        }

        public Expression Visit(EnumFilter filter, BuildContext context)
        {
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(EnumFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildEnumExpression(targetExpression, filter);
            return ApplyValidatorIfExists(comparison, typeof(EnumFilter), context);
        }

        public Expression Visit(DateTimeFilter filter, BuildContext context)
        {
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(DateTimeFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildDateTimeExpression(targetExpression, filter);
            return ApplyValidatorIfExists(comparison, typeof(DateTimeFilter), context);
        }

        public Expression Visit(BoolFilter filter, BuildContext context)
        {
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(BoolFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildBoolExpression(targetExpression, filter);
            return ApplyValidatorIfExists(comparison, typeof(BoolFilter), context);
        }

        public Expression Visit(DoubleFilter filter, BuildContext context)
        {
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(DoubleFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildDoubleExpression(targetExpression, filter);
            return ApplyValidatorIfExists(comparison, typeof(DoubleFilter), context);
        }

        /// <summary>
        /// Unlike value filters, an empty check uses no transformer or validator and tests the raw
        /// current expression.
        /// </summary>
        public Expression Visit(EmptyFilter filter, BuildContext context)
        {
            return _propertyFilterHandler.BuildEmptyExpression(context.CurrentExpression);
        }

        public Expression Visit(DateOnlyFilter filter, BuildContext context)
        {
            var targetExpression = ApplyTransformerIfExists(context.CurrentExpression, typeof(DateOnlyFilter), context);
            var comparison = _filterWithValueExpressionBuilder.BuildDateOnlyExpression(targetExpression, filter);
            return ApplyValidatorIfExists(comparison, typeof(DateOnlyFilter), context);
        }

        public Expression Visit(CollectionFilter filter, BuildContext context)
        {
            // Collection filters go to the property handler, which visits inner filters through
            // the callback.
            return _propertyFilterHandler.BuildCollectionExpression(context.CurrentExpression, filter, context, (f, c) => Visit(f, c));
        }

        #endregion

        /// <summary>
        /// Prepends a configured validator to a finished comparison; with none configured the
        /// comparison is returned unchanged.
        /// </summary>
        private Expression ApplyValidatorIfExists(Expression originalExpression, Type filterType, BuildContext context)
        {
            LambdaExpression? validatorLambda = null;

            // Lookup needs both a property name and a configured type; a value filter reached
            // without a PropertyFilter above it, or outside any configured type, gets no
            // validator.
            if (!string.IsNullOrWhiteSpace(context.PropertyName) && context.TypeFromConfiguration != null)
            {
                validatorLambda = _transformerAndValidatorProvider.GetValidatorForProperty(
                    context.TypeFromConfiguration,
                    context.PropertyName,
                    filterType
                );
            }

            if (validatorLambda != null)
            {
                // The validator's parameter is bound to the untransformed current expression, not
                // to the transformer's output.
                var validatorExpression = new ReplaceExpressionVisitor(
                    validatorLambda.Parameters[0],
                    context.CurrentExpression
                ).Visit(validatorLambda.Body);

                // A validator must produce bool, because its result becomes an AndAlso operand;
                // any other type fails here with an explicit message.
                if (validatorExpression.Type != typeof(bool))
                {
                    throw new InvalidOperationException("Валидатор должен возвращать значение bool.");
                }

                // The validator is the left operand, so AndAlso evaluates the comparison only when
                // the validator holds, for example a null check guarding a member access.
                return Expression.AndAlso(validatorExpression, originalExpression);
            }

            return originalExpression;
        }


        /// <summary>
        /// Returns the expression that comparisons should use: the transformer's body bound to the
        /// current expression, or the current expression itself.
        /// </summary>
        private Expression ApplyTransformerIfExists(
           Expression originalExpression,
           Type filterType,
           BuildContext context)
        {
            LambdaExpression? transformerLambda = null;

            // Uses the same preconditions as validator lookup, so transformers also apply only
            // inside a named property of a configured type.
            if (!string.IsNullOrWhiteSpace(context.PropertyName) && context.TypeFromConfiguration != null)
            {
                transformerLambda = _transformerAndValidatorProvider.GetTransformerForProperty(
                    context.TypeFromConfiguration,
                    context.PropertyName,
                    filterType
                );
            }

            var targetExpression = context.CurrentExpression;

            if (transformerLambda != null)
            {
                // The transformer's single parameter is replaced by the current expression; for x
                // => x.Trim() on p.Name, the result is p.Name.Trim().
                targetExpression = new ReplaceExpressionVisitor(
                    transformerLambda.Parameters[0],
                    context.CurrentExpression
                ).Visit(transformerLambda.Body);
            }

            return targetExpression;
        }
    }

    /// <summary>
    /// Substitutes one expression node for another throughout a tree; the visitor inlines
    /// configured lambda bodies with it.
    /// </summary>
    public class ReplaceExpressionVisitor : ExpressionVisitor
    {
        private readonly Expression _oldValue;
        private readonly Expression _newValue;

        /// <summary>
        /// Конструктор для создания визитора, который заменяет все вхождения выражения oldValue на newValue.
        /// </summary>
        /// <param name="oldValue">Выражение, которое нужно заменить.</param>
        /// <param name="newValue">Новое выражение, на которое нужно заменить.</param>
        public ReplaceExpressionVisitor(Expression oldValue, Expression newValue)
        {
            _oldValue = oldValue;
            _newValue = newValue;
        }

        /// <summary>
        /// Переопределение метода Visit для обработки узлов выражения.
        /// Если узел равен _oldValue, возвращается _newValue. В противном случае выполняется стандартное поведение.
        /// </summary>
        /// <param name="node">Текущий узел выражения.</param>
        /// <returns>Измененное или неизмененное выражение.</returns>
        public override Expression? Visit(Expression? node)
        {
            // Если текущий узел равен _oldValue, возвращаем _newValue
            if (node == _oldValue)
            {
                // The match uses reference equality, and the replacement is returned without being
                // visited, so occurrences of oldValue inside newValue are left alone.
                return _newValue;
            }

            // В противном случае выполняем стандартное поведение Visit
            return base.Visit(node);
        }
    }
}
