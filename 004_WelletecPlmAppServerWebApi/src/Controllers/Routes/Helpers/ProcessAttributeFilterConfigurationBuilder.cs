/*
 * Builds a FilterConfiguration for querying GetBProcAttrValuesOutputDto rows, the attributes of a
 * business process. Four client field names map to expressions selecting the matching DTO
 * property. Only the attrValue field also gets two mappings keyed by filter type: a predicate that
 * tests whether the stored string fits that type, and a parser that converts it. Both mappings use
 * the same keys, so each typed filter on attrValue has a check and a conversion. Each call builds
 * fresh dictionaries, so no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Helpers;

public static class ProcessAttributeFilterConfigurationBuilder
{
    public static FilterConfiguration BuildProcessesAttributeFilterConfiguration()
    {
        var attrId = "attrId";
        var attrType = "attrType";
        var attrName = "attrName";
        var attrValue = "attrValue";
        
        var selectProjectionMapping = new Dictionary<string, LambdaExpression>{
            { attrId, (Expression<Func<GetBProcAttrValuesOutputDto, int>>)(x => x.Id) },
            { attrType, (Expression<Func<GetBProcAttrValuesOutputDto, BusinessProcessAttributeTypes>>)(x => x.AttrType) },
            { attrName, (Expression<Func<GetBProcAttrValuesOutputDto, string>>)(x => x.Name) },
            { attrValue, (Expression<Func<GetBProcAttrValuesOutputDto, string>>)(x => x.Value) }
        };

        // The one expression serves both DateTimeFilter and DateOnlyFilter, so both accept only
        // dd.MM.yyyy text.
        Expression<Func<string, bool>> tryParseDateTime = x => CustomFunctionsForFiltering.TryParseDateTime(x);

        // Outer key is the field name and inner key the filter type; other fields have no entry.
        var filterTypePredParserMapping = new Dictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>
        {
            { attrValue, new Dictionary<Type, LambdaExpression>
            {
                { typeof(IntFilter), (Expression<Func<string, bool>>)(x => CustomFunctionsForFiltering.TryParseInt(x))},
                { typeof(DoubleFilter), (Expression<Func<string, bool>>)(x => CustomFunctionsForFiltering.TryParseDouble(x)) },
                { typeof(DateTimeFilter), tryParseDateTime },
                { typeof(DateOnlyFilter), tryParseDateTime }
            } 
        }};

        // Parse lambdas throw on text that does not parse, which the matching predicate above is
        // there to screen out; date parsing uses ru-RU, so the day comes before the month.
        var filterTypeValuesParserMapping = new Dictionary<string, IReadOnlyDictionary<Type, LambdaExpression>>
        {
            { attrValue, new Dictionary<Type, LambdaExpression>
            {
                { typeof(IntFilter), (Expression<Func<string, int>>)(x => int.Parse(x))},
                { typeof(DoubleFilter), (Expression<Func<string, double>>)(x => double.Parse(x)) },
                { typeof(DateTimeFilter), (Expression<Func<string, DateTime>>)(x => DateTime.Parse(x, CultureInfo.GetCultureInfo("ru-RU"))) },
                { typeof(DateOnlyFilter), (Expression<Func<string, DateOnly>>)(x => DateOnly.Parse(x, CultureInfo.GetCultureInfo("ru-RU"), DateTimeStyles.None)) }
            } 
        }};

        // Only projection, parser and per-type predicate mappings are supplied; the two attachment
        // arguments are null.
        var filterConfiguration = new FilterConfiguration(
            selectProjectionMapping: selectProjectionMapping,
            predicatorAttachments: null,
            filterTypeAttachments:null,
            valuesParserMapping: filterTypeValuesParserMapping,
            filterTypePredicatorAttachmentMapping: filterTypePredParserMapping,
            allowMultipleFilterValidation:true);

        return filterConfiguration;
    }
}
