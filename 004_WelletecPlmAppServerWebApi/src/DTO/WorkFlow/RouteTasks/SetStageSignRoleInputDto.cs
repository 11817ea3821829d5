using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Входные данные для метода установки роли подписи исполнителя
    /// </summary>
    public sealed class SetStageSignRoleInputDto
    {
        /// <summary>
        /// Идентификатор роли подписи
        /// </summary>
        public int SignRoleId { get; set; }
    }
}
