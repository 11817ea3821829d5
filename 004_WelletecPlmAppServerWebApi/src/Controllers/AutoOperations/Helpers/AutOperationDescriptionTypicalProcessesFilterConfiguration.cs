/*
 * Builds a filter configuration with a single entry that maps the filter name typicalId to an
 * expression reading Id from GetOperDescrTBPListOutputDto. A filter given under that name is
 * therefore applied to the integer Id of each typical-process row.
 */
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;
using System.Linq.Expressions;
namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Helpers
{
    public static class AutOperationDescriptionTypicalProcessesFilterConfiguration
    {
        /// <summary>
        /// Конфигурация для фильтрации операций типового процесса по типовым процессам
        /// </summary>
        public static FilterConfiguration BuildAutoOperationDescriptionTypicalProcessFilterConfiguration()
        {
            var typicalIds = "typicalId";
            var filterColumns = new Dictionary<string, LambdaExpression>
            {
                { typicalIds, (Expression<Func<GetOperDescrTBPListOutputDto, int>>)(x => x.Id) },
            };

            return new(filterColumns);
        }
    }
}
