/*
 * Walks a QueryFilter tree and records which of five route properties any property filter
 * mentions: subscribers, favorite, attributes, executors or PDM type id. And and Or nodes visit
 * every child, while Not and Collection nodes descend into their single inner filter. Property
 * filters set the matching flags. Flags only change from false to true and are never reset, so one
 * instance accumulates across repeated Visit calls. GetVisitResult snapshots the flags in their
 * current state.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.FilterVisitors;

public sealed class RoutesFilterNestedMethodVisitor
{
    private bool _isSubscribersRequested;
    private bool _isFavoriteRequested;
    private bool _isAttributesRequested;
    private bool _isExecutorsRequested;
    private bool _isPdmTypeIdRequested;
    public void Visit(QueryFilter filter)
    {
        if (filter is null)
        {
            return;
        }

        // Unknown filter kinds are ignored. Each call below passes a more specific static type, so
        // it binds to the private overload instead of back to this method.
        switch (filter)
        {
            case AndExpression and:
                this.Visit(and);

                break;
            case OrExpression or:
                this.Visit(or);

                break;
            case NotExpression not:
                this.Visit(not);

                break;
            case PropertyFilter property:
                this.Visit(property);

                break;
            case CollectionFilter collection:
                this.Visit(collection);

                break;
        }
    }

    public RoutesFilterNestedMethodVisitorResult GetVisitResult()
    {
        return new RoutesFilterNestedMethodVisitorResult(
            this._isSubscribersRequested,
            this._isFavoriteRequested,
            this._isAttributesRequested,
            this._isExecutorsRequested,
            this._isPdmTypeIdRequested);
    }

    private void Visit(AndExpression and)
    {
        if (and == null ||
            and.Filters == null)
        {
            return;
        }

        foreach (var filter in and.Filters)
        {
            this.Visit(filter);
        }
    }

    private void Visit(OrExpression or)
    {
        if (or == null ||
            or.Filters == null)
        {
            return;
        }

        foreach (var filter in or.Filters)
        {
            this.Visit(filter);
        }
    }

    private void Visit(NotExpression not)
    {
        if (not == null)
        {
            return;
        }

        this.Visit(not.Filter);
    }

    private void Visit(CollectionFilter collection)
    {
        if (collection == null)
        {
            return;
        }

        // Only the inner Filter is visited here.
        this.Visit(collection.Filter);
    }

    private void Visit(PropertyFilter property)
    {
        if (property == null ||
            string.IsNullOrWhiteSpace(property.Name))
        {
            return;
        }

        var propertyName = property.Name;

        // Names are compared ignoring case, and the lists do not overlap, so one property filter
        // sets at most one flag.
        if (this.AliasOrPropertyNameComparison(propertyName, ["subscribers", "Subscribers"]))
        {
            this._isSubscribersRequested = true;
        }

        if (this.AliasOrPropertyNameComparison(propertyName, ["isFavorite", "IsFavorite"]))
        {
            this._isFavoriteRequested = true;
        }

        // Any of these attribute-related names sets the same single attributes flag.
        if (this.AliasOrPropertyNameComparison(propertyName, ["attributesIds", "attributesTypes", "attributesNames", "attributesValues", "attributes", "Attributes"]))
        {
            this._isAttributesRequested = true;
        }

        if (this.AliasOrPropertyNameComparison(propertyName, ["executors", "Executors"]))
        {
            this._isExecutorsRequested = true;
        }

        if (this.AliasOrPropertyNameComparison(propertyName, ["pdmTypeId", "PdmTypeId"]))
        {
            this._isPdmTypeIdRequested = true;
        }
    }

    /// <summary>
    /// A null list of names matches nothing and returns false.
    /// </summary>
    private bool AliasOrPropertyNameComparison(string filterPropertyName, IEnumerable<string>? compareStrings)
    {
        if (compareStrings is null)
        {
            return false;
        }

        return compareStrings.Any(x => string.Equals(filterPropertyName, x, StringComparison.InvariantCultureIgnoreCase));
    }
}
