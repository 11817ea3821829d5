/*
 * Builds a filter configuration with a single entry that maps the filter name processes to the
 * TypicalProcesses collection of AutoOperationDescriptionFilterModel. A filter given under that
 * name therefore targets the nested list of typical-process rows rather than a scalar column.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Models;
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;
using System.Linq.Expressions;
namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Helpers
{
    public static class AutoOperationDescriptionFilterConfiguration
    {
        /// <summary>
        /// Конфигурация для фильтрации автоопераций
        /// </summary>
        public static FilterConfiguration BuildAutoOperationDescriptionFilterConfiguration()
        {
            var typicalIds = "processes";
            var filterColumns = new Dictionary<string, LambdaExpression>
            {
                { typicalIds, (Expression<Func<AutoOperationDescriptionFilterModel, IEnumerable<GetOperDescrTBPListOutputDto>>>) (x => x.TypicalProcesses) },
            };

            return new(filterColumns);
        }
    }
}
