/*
 * Builds the FilterConfiguration for filtering lists of processes held as FilterProcessModel.
 * Client field names map to expressions selecting a model property, including id lists and
 * sequences projected out of the Attributes list. For attributesValues, whose attribute values are
 * stored as strings, each typed filter gets a predicate testing that the text fits the type and a
 * parser that converts it. The shape matches the attribute builder's configuration, with the value
 * mappings keyed by attributesValues instead of attrValue. Every call creates new dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Helpers;

public static class ProcessesFilterConfigurationBuilder
{
    public static FilterConfiguration BuildProcessesFilterConfiguration()
    {
        // These strings are the keys clients filter on; each mapping below must use the same
        // string for its entries to line up.
        var fieldNameInitiator = "initiator";
        var fieldNameSubscribers = "subscribers";
        var fieldNameExecutors = "executors";
        var fieldNameState = "state";
        var fieldNameIsFavorite = "isFavorite";
        var fieldNameDateCreate = "dateCreate";
        var fieldNameDateStart = "dateStart";
        var fieldNameDateStop = "dateStop";
        var fieldPdmType = "pdmTypeId";
        var attributesIds = "attributesIds";
        var attributesTypes = "attributesTypes";
        var attributesNames = "attributesNames";
        var attributesValues = "attributesValues";
        var attributes = "attributes";

        // subscribers and executors yield the id lists, and each attributes* key yields one column
        // across the Attributes list: a process with two attributes gives two strings for
        // attributesValues.
        var selectProjectionMapping = new Dictionary<string, LambdaExpression>
        {
            { fieldNameInitiator, (Expression<Func<FilterProcessModel, int>>)(x => x.OwnerId) },
            { fieldNameSubscribers, (Expression<Func<FilterProcessModel, IEnumerable<int>>>)(x => x.Subscribers) },
            { fieldNameExecutors, (Expression<Func<FilterProcessModel, IEnumerable<int>>>)(x => x.Executors) },
            { fieldNameState, (Expression<Func<FilterProcessModel, ProcessStates>>)(x => x.State) },
            { fieldNameIsFavorite, (Expression<Func<FilterProcessModel, bool>>)(x => x.IsFavorite) },
            { fieldNameDateCreate, (Expression<Func<FilterProcessModel, DateTime>>)(x => x.DateOfCreate) },
            { fieldNameDateStart, (Expression<Func<FilterProcessModel, DateTime?>>)(x => x.StartDate) },
            { fieldNameDateStop, (Expression<Func<FilterProcessModel, DateTime?>>)(x => x.EndDate) },
            { fieldPdmType, (Expression<Func<FilterProcessModel, int?>>)(x => x.PdmTypeId) },
            { attributesIds, (Expression<Func<FilterProcessModel, IEnumerable<int>>>)(x => x.Attributes.Select(item => item.Id)) },
            { attributesTypes, (Expression<Func<FilterProcessModel, IEnumerable<Enums.BusinessProcessAttributeTypes>>>)(x => x.Attributes.Select(item => item.AttrType)) },
            { attributesNames, (Expression<Func<FilterProcessModel, IEnumerable<string>>>)(x => x.Attributes.Select(item => item.Name)) },
            { attributesValues, (Expression<Func<FilterProcessModel, IEnumerable<string>>>)(x => x.Attributes.Select(item => item.Value)) },
            { attributes, (Expression<Func<FilterProcessModel, IEnumerable<GetBProcAttrValuesOutputDto>>>)(x => x.Attributes) },
        };

        // Shared by DateTimeFilter and DateOnlyFilter, so both accept only exact dd.MM.yyyy text.
        Expression<Func<string, bool>> tryParseDateTime = x => CustomFunctionsForFiltering.TryParseDateTime(x);

        // Only attributesValues needs a type check, since attribute values are strings whatever
        // their real type.
        var filterTypePredParserMapping = new Dictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>
        {
            { attributesValues, new Dictionary<Type, LambdaExpression>
            {
                { typeof(IntFilter), (Expression<Func<string, bool>>)(x => CustomFunctionsForFiltering.TryParseInt(x)) },
                { typeof(DoubleFilter), (Expression<Func<string, bool>>)(x => CustomFunctionsForFiltering.TryParseDouble(x)) },
                { typeof(DateTimeFilter), tryParseDateTime },
                { typeof(DateOnlyFilter), tryParseDateTime }
            }},
        };

        // Paired by key with the predicate mapping: for a DoubleFilter on attributesValues,
        // TryParseDouble is the check and double.Parse the conversion; dates parse with ru-RU, day
        // before month.
        var filterTypeValuesParserMapping = new Dictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>
        {
            { attributesValues, new Dictionary<Type, LambdaExpression>
            {
                { typeof(IntFilter), (Expression<Func<string, int>>)(x => int.Parse(x)) },
                { typeof(DoubleFilter),  (Expression<Func<string, double>>)(x => double.Parse(x)) },
                { typeof(DateTimeFilter), (Expression<Func<string, DateTime>>)(x => DateTime.Parse(x, CultureInfo.GetCultureInfo("ru-RU"))) },
                { typeof(DateOnlyFilter), (Expression<Func<string, DateOnly>>)(x => DateOnly.Parse(x, CultureInfo.GetCultureInfo("ru-RU"), DateTimeStyles.None)) }
            }},
        };

        // Same settings as the attribute builder: no attachments, and multiple filter validation
        // allowed.
        var filterConfiguration = new FilterConfiguration(
            selectProjectionMapping: selectProjectionMapping,
            predicatorAttachments: null,
            filterTypeAttachments: null,
            valuesParserMapping: filterTypeValuesParserMapping,
            filterTypePredicatorAttachmentMapping: filterTypePredParserMapping,
            allowMultipleFilterValidation: true);

        return filterConfiguration;
    }
}
