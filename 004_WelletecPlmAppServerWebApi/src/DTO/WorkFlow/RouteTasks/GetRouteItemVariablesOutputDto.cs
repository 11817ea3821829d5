using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Данные атрибутов стадий БП
    /// </summary>
    public sealed class GetRouteItemVariablesOutputDto
    {
        /// <summary>
        /// Имя атрибута
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Значение атрибута
        /// </summary>
        [Column("_VALUE")]
        public string Value { get; set; }
    }
}
