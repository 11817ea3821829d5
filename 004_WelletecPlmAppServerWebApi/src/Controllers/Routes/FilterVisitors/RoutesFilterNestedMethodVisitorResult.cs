/*
 * Record of five booleans, each marking whether subscribers, favorite, attribute, executor or
 * PdmTypeId data was requested.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.FilterVisitors;

public record RoutesFilterNestedMethodVisitorResult(
    bool IsSubscribersRequested, 
    bool IsFavoriteRequested, 
    bool IsAttributeRequested,
    bool IsExecutorRequested,
    bool IsPdmTypeIdRequested);
